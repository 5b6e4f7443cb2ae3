using System.Collections.Generic;
using UnityEngine;

public class SoundPool : MonoBehaviour {
	public List<AudioSource> sounds;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void playRandomSound ()
	{
		// An empty list makes the index throw.
		int randIndex = UnityEngine.Random.Range (0, sounds.Count);
		sounds [randIndex].Play ();
	}
}
