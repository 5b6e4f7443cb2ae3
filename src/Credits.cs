using UnityEngine;

public class Credits : MonoBehaviour {
	public Texture creditImage;
	void OnGUI()
	{
		GUI.DrawTexture(new Rect (0, 0, Screen.width, Screen.height), creditImage);
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Any click or key returns to scene 0, the start menu.
		if (Input.GetMouseButtonDown (0) || Input.anyKeyDown) {
			Application.LoadLevel (0);
		}
	}
}
