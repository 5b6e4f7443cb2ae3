/*
 * Runs a five-day workweek clock in which roughly one real second of unpaused play adds one game
 * minute, minutes carry into hours, and each 8-hour day advances the weekday label. Update
 * advances the clock and rebuilds the date string, which OnGUI draws while time is recording.
 * Escape pauses by disabling the listed coworker and event scripts, and Resume re-enables them.
 * Once day passes maxDays, recording stops and OnGUI shows one of four endings chosen from boss
 * and coworker happiness against goal. Start registers the instance that getInstance returns.
 */
using UnityEngine;
using System.Collections.Generic;

public class timeManager : MonoBehaviour
{

	private static timeManager instance;
	private float gameTime;
	private int minOnes;
	public int minTens;
	public int hour;
	private string date;

	public float minutesInDay = 8f;					//each day should be 8 game hours long
	public int maxDays = 5;
	private int day = 1;
	private string dayOfWeek = "MON";

	public float rectX = 100f;
	public float rectY = 100f;

	public List<Coworker> allcoworkers;
	public List<EventDot> allevents;
	public PlayerController player;
	public Boss boss;
	public GUIStyle style;
	public GUIStyle announceStyle;
	public GUIStyle pauseStyle;
	public GUIStyle buttonStyle;
	public AudioSource gameMusic;
	public AudioSource victoryMusic;
	public AudioSource defeatMusic;

	public int goal = 9;

	private bool recordTime;
	private bool pauseTime;

	private float appear;

	private static void setInstance(timeManager obj)
	{
		instance = obj;
	}

	public static timeManager getInstance()
	{
		return instance;		
	}

	/// <summary>
	/// Amounts are not range-checked here; updateTime applies its carries on later frames while the
	/// clock is running.
	/// </summary>
	public void addTime(int minutes, int hours)
	{
		minOnes += minutes;
		hour += hours;
	}

	void OnGUI ()
	{
		float x = 600f;
		float y = 200f;
		float buttonWidth = 100f;
		float buttonHeight = 50f;

		if(pauseTime)
		{
			GUI.Label(new Rect(x, y, 200f, 100f), "Game Paused", announceStyle);
			if(GUI.Button(new Rect(x, y + 100, buttonWidth, buttonHeight), "Exit", buttonStyle))
			{
				Application.LoadLevel(0);
			}
			if(GUI.Button(new Rect(x, y + 150, buttonWidth, buttonHeight), "Resume", buttonStyle))
			{
				pauseTime = false;
				// Passing true re-enables every coworker and event that Escape disabled.
				this.stopScripts(true);
			}
		}
		else if(recordTime)
		{
			GUI.Label(new Rect(rectX, rectY, 200f, 200f), date, style);
		}
		else
		{
			//Win/Lose based on boss vs. coworkers
			int boss_happiness = Boss.getHappiness();
			int coworker_happiness = Coworker.getHappiness();
			// The four branches cover every pairing of boss happiness at or above goal with
			// coworker happiness at or above zero, so exactly one ending shows.
			if(boss_happiness >= goal && coworker_happiness >= 0)
			{
				if(!victoryMusic.isPlaying)
				{
					victoryMusic.Play();
					gameMusic.Stop();
				}
				GUI.Label(new Rect(x, y, 300f, 100f), "Congratulations! You got the raise.", announceStyle);
			}
			else if(boss_happiness >= goal && coworker_happiness < 0)
			{
				if(!defeatMusic.isPlaying)
				{
					defeatMusic.Play();
					gameMusic.Stop();
				}				
				GUI.Label(new Rect(x - 50, y, 300f, 100f), "Congratulations! You got the raise. However, the coworkers ambush you in the back alley. While healing from many broken bones, the Boss just replaces you.", announceStyle);
			}
			else if(boss_happiness < goal && coworker_happiness < 0)
			{
				if(!defeatMusic.isPlaying)
				{
					defeatMusic.Play();
					gameMusic.Stop();
				}
				GUI.Label(new Rect(x, y, 300f, 100f), "You're Fired!", announceStyle);
			}
			else if(boss_happiness < goal && coworker_happiness >= 0)
			{
				if(!defeatMusic.isPlaying)
				{
					defeatMusic.Play();
					gameMusic.Stop();
				}
				GUI.Label(new Rect(x, y, 300f, 100f), "No promotion, but at least you still have a job.", announceStyle);
			}

			if(GUI.Button(new Rect(x, y + 50, buttonWidth, buttonHeight), "Quit Game", buttonStyle))
			{
				Application.LoadLevel(0);
			}
		}

		// appear counts seconds since updateDay last zeroed it, so the banner shows for five
		// seconds at the start of each new day.
		if(appear < 5f)
		{
			GUI.Label(new Rect((Screen.width - 200) / 2, Screen.height/10, 200f, 100f), "New Day", announceStyle);
		}
	}

	// Use this for initialization
	void Start ()
	{
		recordTime = true;
		timeManager.setInstance (this);
		// Starting at 5 keeps the New Day banner hidden on the first day.
		appear = 5f;
   	}
	
	// Update is called once per frame
	void Update ()
	{
		appear += Time.deltaTime;

		updateTime ();

		// Escape only pauses while the clock is recording, so it has no effect on the ending
		// screen.
		if(recordTime && Input.GetKeyDown(KeyCode.Escape))
		{
			pauseTime = true;
			this.stopScripts(false);
		}

		date = composeTime ();
	}

	private void updateTime ()
	{
		if (recordTime && !pauseTime) 
		{
			gameTime += Time.deltaTime;
			if(gameTime > 1f)
			{
				// Resetting to zero drops the leftover fraction, so each game minute takes
				// slightly over one real second.
				gameTime = 0f;
				minOnes++;
			}
			if(minOnes > 9)
			{
				minOnes %= 10;
				minTens++;
			}
			if(minTens > 5)
			{
				minTens %= 6;
				hour++;
			}
			// With minutesInDay at 8, the day rolls over when hour reaches 8, which composeTime
			// shows as the step from 4:59 to 5.
			if(hour >= minutesInDay)		//day = 8 minutes
			{
				hour = 0;
				minTens = 0;
				minOnes = 0;
				day++;
				updateDay();
			}
			// With maxDays = 5 the clock stops when Friday ends and day reaches 6, and the ending
			// screen replaces the clock from then on.
			if(day > maxDays)
			{
				//game over
				//stop recording time
				recordTime = false;
				Debug.Log("END GAME");

			}
		}
	}

	/// <summary>
	/// Sets enabled on each listed Coworker and EventDot, freezing or resuming their scripts
	/// together.
	/// </summary>
	private void stopScripts(bool enable)
	{
		int num_coworkers = allcoworkers.Count;
		for(int i = 0; i < num_coworkers; i++)
		{
			allcoworkers[i].enabled = enable;
		}

		int num_events = allevents.Count;
		for(int j = 0; j < num_events; j++)
		{
			allevents[j].enabled = enable;
		}
	}

	private void updateDay()
	{
		if(day == 1)
		{
			dayOfWeek = "MON";
		}
		else if(day == 2)
		{
			dayOfWeek = "TUE";
		}
		else if(day == 3)
		{
			dayOfWeek = "WED";
		}
		else if(day == 4)
		{
			dayOfWeek = "THR";
		}
		else if(day == 5)
		{
			dayOfWeek = "FRI";
		}
		else if(day == 6)
		{
			// Day 6 only arises after Friday, so dayOfWeek stays FRI and the scripts stay disabled
			// for the ending.
			this.stopScripts(false);
		}

		if(day < 6)
		{
			appear = 0f;
		}
	}

	/*
	 * compose the displayed day and time from the current hour and minutes
	 */
	private string composeTime()
	{
		string hr;

		// Hour counts from a 9 o'clock start: hour 0 shows 9, hour 3 gives 12 and prints 12, and
		// hour 7 gives 16 % 12 = 4.
		if((hour + 9) % 12 == 0)
		{
			hr = "12";
		}
		else
		{
			hr = ((hour + 9) % 12).ToString();
		}
		// Minutes are printed as two separate digits, tens then ones.
		return dayOfWeek + " " + hr + " :" + minTens.ToString() + " " + minOnes.ToString();
	}
}
