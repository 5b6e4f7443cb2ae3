using UnityEngine;

public class Instructions : MonoBehaviour {
	public Texture instruct;
	
	void OnGUI()
	{
		int sw = Screen.width/10;
		int sh = Screen.height/10;
		Rect backgroundRect = new Rect(sw,sh,Screen.width-2*sw,Screen.height-2*sh);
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
