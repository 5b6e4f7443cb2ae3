using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A waypoint; links are one-way, so a two-way path must list each node in both.
/// </summary>
public class MoveNode : MonoBehaviour
{
	public List<MoveNode> connectedNodes;
	public string key;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
