/*
 * Draws the boss and coworker happiness bars and shows a response line for five seconds after
 * setResponse; EventDot reaches it through the static instance set in Start.
 */
using UnityEngine;

public class HUD : MonoBehaviour
{

	public Texture bossBar;
	public Color bossColor;
	public Texture coworkBar;
	public Color coworkColor;
	public Texture thing;
	private float waitTime;
	public static HUD instance;
	private string responseString;
	public GUIStyle responseStyle;

	void OnGUI ()
	{
		int barWidth = Screen.width / 9;

		GUI.Label (new Rect (10, 100, 50, 20), "Boss: ");
		GUI.Label (new Rect (10, 160, 50, 20), "Co:   ");

		GUI.color = bossColor;
		// Maps happiness from -50..50 to a fraction of barWidth; e.g. a width of 900 gives 100,
		// and happiness 10 fills 60 pixels. The full-width overlay drawn afterwards frames it.
		GUI.DrawTexture (new Rect (60, 90, barWidth * (Boss.getHappiness () + 50) / 100f, 40), bossBar);
		GUI.color = coworkColor;
		GUI.DrawTexture (new Rect (60, 150, barWidth * (Coworker.getHappiness () + 50) / 100f, 40), coworkBar);

		GUI.color = Color.white;
		GUI.DrawTexture (new Rect (60, 90, barWidth, 40), thing);

		GUI.color = Color.white;
		GUI.DrawTexture (new Rect (60, 150, barWidth, 40), thing);

		if (waitTime > 0) {
			int spot = (Screen.width - 300) / 2;
			int height = 9 * Screen.height / 11;
			GUI.Box (new Rect (spot, height, 300, 50), responseString, responseStyle);
		}
	}

	// Use this for initialization
	void Start ()
	{
		setInstance (this);
		waitTime = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Keeps falling below zero between responses; only its sign matters to OnGUI.
		waitTime -= Time.deltaTime;
	}

	public void setResponse (string r)
	{	
		waitTime = 5;
		responseString = r;
	}

	private static void setInstance (HUD obj)
	{
		instance = obj;
	}

	public static HUD getInstance ()
	{
		return instance;
	}
}
