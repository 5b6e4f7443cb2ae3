/*
 * Draws a full-screen background with four 200-pixel buttons along the bottom edge, 225 pixels
 * apart, which load scenes 1 to 3 by build index or leave the game.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour {

	public Texture background;
	public GUIStyle style;
	void OnGUI()
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), background);
		if(GUI.Button (new Rect(0,Screen.height-50,200,50),new GUIContent("Game Start"),style))
		{
			print ("Start Game");
			// Game Start
			Application.LoadLevel(1);
		}
		if(GUI.Button (new Rect(225,Screen.height-50,200,50),new GUIContent("Instructions"),style))
		{
			print ("Instructions");
			// Instructions
			Application.LoadLevel(2);
		}
		if(GUI.Button (new Rect(450,Screen.height-50,200,50),new GUIContent("Credits"),style))
		{
			print ("Credits");
			Application.LoadLevel(3);
		}
		if(GUI.Button (new Rect(675,Screen.height-50,200,50),new GUIContent("Exit Game"),style))
		{
			// Debug builds and the editor pause here instead of quitting.
			if(Debug.isDebugBuild)
			{
				Debug.Break();
			}
			else
			{
				Application.Quit();
			}
		}
	}


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
