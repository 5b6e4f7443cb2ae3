using UnityEngine;

public class Instructions : MonoBehaviour {
	public Texture instruct;
	
	void OnGUI()
	{
		GUI.Label(new Rect(375,0,Screen.width,Screen.height), instruct);
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// GetMouseButton fires while held, not only on the press.
		if(Input.GetMouseButton(0))
		{
			Application.LoadLevel(0);
		}
	}
}
