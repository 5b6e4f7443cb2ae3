/*
 * Each dot holds one event token, stays hidden for a random delay, then shows until it is clicked
 * or its appearance time runs out. Clicking opens the event's choices, and picking one applies its
 * happiness and time effects and drops the token, so Update fetches another.
 */
using UnityEngine;
using System;

public class EventDot : MonoBehaviour
{
	private bool on = false;
	public EventToken et;
	/// <summary>
	/// Shared by all dots: opening one closes the previous dot and clears its token, so that dot
	/// fetches a fresh one next frame.
	/// </summary>
	private static EventDot currentOn;

	public string key;
	public float waitTime;
	public float tillNextEvent;
	public float appearance;

	public GUIStyle eventButton;
	public GUIStyle dialogBox;

	void OnGUI ()
	{
		if (on && et != null) {
			GUI.color = Color.white;

			// Integer division of the space below row 250 by the option count; e.g. screen height
			// 810 with 3 options gives 200, so buttons sit at 250, 450 and 650.
			int height = (Screen.height - 210) / et.boss.Count;
			Rect textBox = new Rect (0, 200, 300, 50);
			GUI.Box(textBox, et.textDesc, dialogBox);
			for (int i = 0; i < et.opinions.Count; i++) {
				if (GUI.Button (new Rect (0, 250 + (height * i), 200, 50), et.opinions [i],eventButton)) {
					on = false;
					currentOn = null;
					Boss.addToHappiness (et.boss [i]);
					Coworker.addToHappiness (et.coworker [i]);
					timeManager.getInstance ().addTime (et.min [i], et.hour [i]);
					if (et.response[i] != string.Empty) {
						HUD.getInstance ().setResponse (et.response [i]);
					}
					setTimeVariables ();
					et = null;
					break;
				}
			}

		}
	}


	// Use this for initialization
	void Start ()
	{
		if (!EventsFile.GetInitialize ()) {
			EventsFile.Load ();
		}
		et = null;
		on = false;
	}
	// Update is called once per frame
	void Update ()
	{
		if (et != null) {	
			waitTime += Time.deltaTime;
			if (waitTime > tillNextEvent) {
				GetComponent<SpriteRenderer> ().enabled = true;
				if (!on) {
					appearance -= Time.deltaTime;
				}
				if (Input.GetMouseButtonDown (0)) {
					Vector3 rayStart = Camera.main.ScreenToWorldPoint (Input.mousePosition);
					Vector2 rayStart2D = new Vector2 (rayStart.x, rayStart.y);
					if (collider2D == Physics2D.OverlapPoint (rayStart2D)) {
						if (currentOn != null) {
							currentOn.on = false;
							currentOn.et = null;
						}
						on = true;
						currentOn = this;
						this.GetComponent<SoundPool> ().playRandomSound ();
					}
				} else {
					if (appearance <= 0) {
						setTimeVariables ();
						et = null;
					}
				}
			}
		} else {
			this.GetComponent<SpriteRenderer> ().enabled = false;
			if (key == null || key == string.Empty) {
				setTimeVariables ();
				et = EventsFile.GetRandomToken ();
			} else {
				
				setTimeVariables ();
				et = EventsFile.GetTokenFromDictionary (key);
			}
		}
	}

	public void setTimeVariables ()
	{
		waitTime = 0;
		// The integer overloads exclude the upper bound: 0 to 29 seconds hidden, then 5 to 19
		// seconds shown.
		tillNextEvent = UnityEngine.Random.Range (0, 30);
		appearance = UnityEngine.Random.Range (5, 20);
	}

	public void setET (EventToken e)
	{
		et = e;
	}

}
