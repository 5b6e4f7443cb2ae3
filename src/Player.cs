using UnityEngine;

public class Player : MonoBehaviour {
	private int boss;
	private int coworker;
	// Use this for initialization
	void Start () {
		boss = 0;
		coworker = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Always 0; nothing shown changes these fields.
	/// </summary>
	public int GetBoss(){
		return boss;
	}

	public int GetCoworker(){
		return coworker;
	}
}
