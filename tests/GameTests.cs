/*
 * Drives the start's scenes through Program.Play, so every input goes in as a typed command and
 * each click or key is followed by one empty frame. The static constructor registers the scenes
 * once. Each test then loads its scene by build index and reads the results from PlayerLoop.drawn,
 * PlayerLoop.components and PlayerLoop.sounds. The moods and the quit flag are static and survive
 * scene loads, so the instance constructor resets them before every test. Helpers locate GUI text
 * by its drawn rect and objects by their screen point, then click their centres.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the start's scenes in the stand-in's loop, with input given as the start's typed commands.
/// </summary>
public class GameTests
{
	static GameTests ()
	{
		Program.AddScenes ();
	}

	public GameTests ()
	{
		// xUnit makes a new instance for each test, so this runs before every test. Adding the
		// negated value brings the coworkers' mood back to 0.
		Boss.happiness = 0;
		Coworker.addToHappiness (-Coworker.getHappiness ());
		PlayerLoop.quit = false;
	}

	static void Play (string line)
	{
		Assert.True (Program.Play (line));
	}

	static void Office ()
	{
		PlayerLoop.Load (1);
		// One frame runs Start on every behaviour of the office.
		Play ("wait 0.05");
	}

	static T Find<T> ()
	{
		return PlayerLoop.components.OfType<T> ().First ();
	}

	static bool Shows (string text)
	{
		return PlayerLoop.drawn.Any (drawn => drawn.text == text);
	}

	static Rect Shown (string text)
	{
		return PlayerLoop.drawn.First (drawn => drawn.text == text).rect;
	}

	static void Click (string text)
	{
		Rect rect = Shown (text);
		Play ("click " + (rect.x + rect.width / 2) + " " + (rect.y + rect.height / 2));
	}

	static void Click (Component component)
	{
		Vector2 point = Program.ScreenPoint (component.transform);
		Play ("click " + point.x + " " + point.y);
	}

	/// <summary>
	/// Minutes since 9 o'clock on the clock label: "MON 12 :1 5" is 195.
	/// </summary>
	static int Clock ()
	{
		string[] parts = PlayerLoop.drawn.First (drawn => drawn.text.StartsWith ("MON ")).text.Split (' ', ':');
		// "MON 12 :1 5" splits into MON, 12, an empty part, 1 and 5. Hour 12 becomes (12 + 3) % 12
		// = 3, so 3 * 60 + 1 * 10 + 5 = 195. The day is ignored.
		return (int.Parse (parts [1]) + 3) % 12 * 60 + int.Parse (parts [3]) * 10 + int.Parse (parts [4]);
	}

	/// <summary>
	/// Follows a walker for a minute: each leg goes to a linked node other than the one it came
	/// from, or back out of a dead end, with walk frames, in about two seconds, or seven to nine
	/// after a pause, of which there is one at least. Returns how often it turned at a dead end.
	/// </summary>
	static int Wander (Component walker, Func<MoveNode> target)
	{
		MoveNode node = target (), previous = null;
		float leg = 0;
		int pauses = 0, turns = 0;
		// 1200 frames of 0.05 s make one minute.
		for (int frame = 0; frame < 1200; frame++) {
			Play ("wait 0.05");
			leg += Program.frameLength;
			if (target () == node) {
				continue;
			}
			// The first change has no previous node, so the dead-end rule is not checked on it.
			if (node.connectedNodes.Count == 1 && previous != null) {
				Assert.Equal (previous, target ());
				turns++;
			} else {
				Assert.Contains (target (), node.connectedNodes);
				Assert.NotEqual (previous, target ());
			}
			Assert.Contains (" walk ", walker.GetComponent<SpriteRenderer> ().sprite.name);
			// A leg counts from the last target change, so its length is measured in whole frames.
			Assert.True (leg > 1.5f && leg < 2.1f || leg > 6.5f && leg < 9.1f, "a leg of " + leg);
			pauses += leg > 6.5f ? 1 : 0;
			previous = node;
			node = target ();
			leg = 0;
		}
		Assert.NotEqual (0, pauses);
		return turns;
	}

	/// <summary>
	/// Plays frames until the walker is near the goal, then one slow frame of half a second.
	/// </summary>
	static void SlowFrameNear (Transform walker, Vector3 goal, float near)
	{
		while (Vector3.Distance (walker.position, goal) > near) {
			Play ("wait 0.05");
		}
		// This frame is ten normal frames long, so the walker would step past its goal unless the
		// movement code stops it there.
		PlayerLoop.Frame (0.5f);
	}

	[Fact]
	public void MoodsClampToTheBarSpan ()
	{
		// Both moods start at 0, so 60 is cut to 50, and then -120 gives -50 rather than -70.
		Boss.addToHappiness (60);
		Coworker.addToHappiness (60);
		Assert.Equal (50, Boss.getHappiness ());
		Assert.Equal (50, Coworker.getHappiness ());
		Boss.addToHappiness (-120);
		Coworker.addToHappiness (-120);
		Assert.Equal (-50, Boss.getHappiness ());
		Assert.Equal (-50, Coworker.getHappiness ());
	}

	[Fact]
	public void StartMenuButtonsLoadTheirScenesOrQuit ()
	{
		// Exit Game must come last. Once quit is set, Play's wait loop plays no frames, so later
		// iterations would show nothing.
		foreach ((string button, Type script) in new[] { ("Game Start", typeof (timeManager)), ("Instructions", typeof (Instructions)), ("Credits", typeof (Credits)), ("Exit Game", typeof (GameMenu)) }) {
			PlayerLoop.Load (0);
			Play ("wait 0.05");
			Assert.True (Shows ("menu background"));
			// 768 - 50 gives 718.
			Assert.Equal (Screen.height - 50, Shown (button).y);
			// The click frame queues the load, which happens after OnGUI. The following empty
			// frame then starts the new scene.
			Click (button);
			Assert.Contains (PlayerLoop.components, component => component.GetType () == script);
		}
		Assert.True (PlayerLoop.quit);
	}

	[Fact]
	public void InstructionsReturnToTheMenuOnAClick ()
	{
		PlayerLoop.Load (2);
		Play ("wait 0.05");
		Assert.True (Shows ("instructions"));
		Play ("click 500 400");
		Assert.NotEmpty (PlayerLoop.components.OfType<GameMenu> ());
	}

	[Fact]
	public void CreditsReturnToTheMenuOnAKey ()
	{
		PlayerLoop.Load (3);
		Play ("wait 0.05");
		Assert.True (Shows ("credits"));
		Play ("key Escape");
		Assert.NotEmpty (PlayerLoop.components.OfType<GameMenu> ());
	}

	[Fact]
	public void PlayerWalksToAClickedFloorTileIgnoringOtherClicks ()
	{
		Office ();
		PlayerController player = Find<PlayerController> ();
		Vector3 start = player.transform.position;
		// Dots are not on the floor layer, so this click must not move the player.
		Click (Find<EventDot> ());
		Assert.Equal (start, player.transform.position);
		// The last tile built is (2, -2), two units to the right of the player.
		Transform tile = PlayerLoop.components.OfType<BoxCollider2D> ().Last (collider => collider.gameObject.layer == Program.floorLayer).transform;
		Click (tile);
		Play ("wait 0.5");
		Assert.NotEqual (tile.position, player.transform.position);
		Assert.StartsWith ("Player walk", player.GetComponent<SpriteRenderer> ().sprite.name);
		// A negative x scale marks the player walking to the right.
		Assert.True (player.transform.localScale.x < 0);
		// The point (435, 614) maps to world (-1.0, -3.0), which is on the tile (-1, -3). The
		// player must ignore it while walking.
		Play ("click 435 614");
		Play ("wait 0.6");
		Assert.Equal (tile.position, player.transform.position);
		// A slow frame that steps past the target still stops on it.
		tile = PlayerLoop.components.OfType<BoxCollider2D> ().First (collider => collider.gameObject.layer == Program.floorLayer).transform;
		Click (tile);
		SlowFrameNear (player.transform, tile.position, 0.7f);
		Assert.Equal (tile.position, player.transform.position);
	}

	[Fact]
	public void BossWandersTheLoop ()
	{
		Office ();
		Boss boss = Find<Boss> ();
		// A dead end sends the boss back the way it came.
		MoveNode deadEnd = new GameObject ("dead end").AddComponent<MoveNode> ();
		deadEnd.transform.position = boss.transform.position;
		deadEnd.connectedNodes = new List<MoveNode> { boss.node };
		boss.prevNode = boss.node;
		boss.node = deadEnd;
		// Running the frame on a task makes a frame that never finishes fail after five seconds
		// instead of blocking the test run.
		Assert.True (Task.Run (() => Play ("wait 0.05")).Wait (5000));
		Assert.Equal (deadEnd.connectedNodes [0], boss.node);
		// A slow frame that would step past the node arrives on it.
		Vector3 goal = boss.node.transform.position;
		SlowFrameNear (boss.transform, goal, 0.5f);
		Assert.Equal (goal, boss.transform.position);
		Wander (boss, () => boss.node);
	}

	[Fact]
	public void CoworkerWandersAndWalksBackFromDeadEnds ()
	{
		Office ();
		Coworker coworker = Find<Coworker> ();
		Vector3 goal = coworker.node.transform.position;
		SlowFrameNear (coworker.transform, goal, 0.5f);
		Assert.Equal (goal, coworker.transform.position);
		// The corridor ends are dead ends, so within a minute the coworker must turn back at least
		// once.
		Assert.NotEqual (0, Wander (coworker, () => coworker.node));
	}

	[Fact]
	public void CoworkerAtANodeWithNoLinksLogsAndBreaks ()
	{
		Office ();
		Coworker coworker = Find<Coworker> ();
		coworker.node = new GameObject ("lonely").AddComponent<MoveNode> ();
		coworker.node.transform.position = coworker.transform.position;
		coworker.node.connectedNodes = new List<MoveNode> ();
		TextWriter error = Console.Error;
		StringWriter log = new StringWriter ();
		// The stub's Debug.Log writes to Console.Error, so swapping the writer captures the log.
		Console.SetError (log);
		Play ("wait 0.05");
		// The writer is restored before the asserts, so a failed assert cannot leave stderr
		// swapped.
		Console.SetError (error);
		Assert.Contains ("No nodes at point.", log.ToString ());
		Assert.Contains ("Debug.Break", log.ToString ());
	}

	[Fact]
	public void EventsLoadOnceIntoThePoolAndCategories ()
	{
		EventsFile.Load ();
		EventsFile.Load ();
		XElement[] events = XDocument.Load (EventsFile.filename).Root.Elements ("event").ToArray ();
		// Another test's draws may have started a round; each round hands out every event once.
		((List<int>)typeof (EventsFile).GetField ("usedIndexes", BindingFlags.NonPublic | BindingFlags.Static).GetValue (null)).Clear ();
		HashSet<string> drawn = new HashSet<string> ();
		for (int i = 0; i < events.Length; i++) {
			// Drawing events.Length tokens after the clear must give each event exactly once.
			Assert.True (drawn.Add (EventsFile.GetRandomToken ().textDesc));
		}
		Assert.Equal (events.Select (e => e.Element ("eventdes").Value).ToHashSet (), drawn);
		foreach (XElement type in events.Select (e => e.Element ("type")).Where (t => t != null)) {
			string key = type.Attribute ("type").Value;
			string text = EventsFile.GetTokenFromDictionary (key).textDesc;
			Assert.Contains (events, e => e.Element ("eventdes").Value == text && e.Element ("type")?.Attribute ("type").Value == key);
		}
		EventToken scanner = EventsFile.GetTokenFromDictionary ("scanner");
		Assert.Equal (new[] { "Fix it", "Walk away" }, scanner.opinions);
		Assert.Equal (new[] { 2, -1 }, scanner.boss);
		Assert.Equal (new[] { 2, -1 }, scanner.coworker);
		Assert.Equal (new[] { "It works again!", "" }, scanner.response);
		Assert.Equal (new[] { 10, 0 }, scanner.min);
		Assert.Equal (new[] { 0, 0 }, scanner.hour);
	}

	[Fact]
	public void ClickedDotOpensItsEventAndAnOptionAppliesIt ()
	{
		Office ();
		EventDot dot = null;
		// Waits up to 700 frames, 35 seconds, for any dot to show.
		for (int frame = 0; dot == null && frame < 700; frame++) {
			Play ("wait 0.05");
			dot = PlayerLoop.components.OfType<EventDot> ().FirstOrDefault (d => d.GetComponent<SpriteRenderer> ().enabled);
		}
		EventToken et = EventsFile.GetTokenFromDictionary ("mdesk");
		dot.setET (et);
		// The sounds list is cleared so that the click's single sound can be isolated from earlier
		// ones.
		PlayerLoop.sounds.Clear ();
		Click (dot);
		Assert.Single (PlayerLoop.sounds, dot.GetComponent<SoundPool> ().sounds.Contains);
		Assert.True (Shows (et.textDesc));
		Assert.All (et.opinions, option => Assert.True (Shows (option)));
		int clock = Clock ();
		Click (et.opinions [0]);
		Assert.Equal (et.boss [0], Boss.getHappiness ());
		Assert.Equal (et.coworker [0], Coworker.getHappiness ());
		// The clock must move by the option's minutes plus 60 per hour. One extra minute is
		// allowed because the clock also runs a minute per second during the click frames.
		Assert.InRange (Clock () - clock, et.min [0] + 60 * et.hour [0], et.min [0] + 60 * et.hour [0] + 1);
		Assert.True (Shows (et.response [0]));
		Assert.NotNull (dot.et);
		Assert.False (dot.GetComponent<SpriteRenderer> ().enabled);
	}

	[Fact]
	public void UnclickedDotHidesAfterItsTimeAndOpeningAnotherClosesTheFirst ()
	{
		Office ();
		EventDot[] dots = PlayerLoop.components.OfType<EventDot> ().ToArray ();
		foreach (EventDot dot in dots) {
			// Every dot appears on the next frame and stays for one second.
			dot.tillNextEvent = 0;
			dot.appearance = 1;
		}
		Play ("wait 0.05");
		Click (dots [1]);
		Click (dots [2]);
		Assert.Equal (dots [2].et.textDesc, PlayerLoop.drawn.Single (drawn => drawn.kind == "Box").text);
		Assert.False (dots [1].GetComponent<SpriteRenderer> ().enabled);
		// Five frames have passed since the dots appeared: the wait, then two clicks that play two
		// frames each.
		int frames = 5;
		for (; dots [0].et != null && frames < 40; frames++) {
			Play ("wait 0.05");
		}
		// One second at 0.05 s a frame is about 20 frames.
		Assert.InRange (frames, 19, 22);
		Play ("wait 0.05");
		Assert.NotNull (dots [0].et);
		Assert.False (dots [0].GetComponent<SpriteRenderer> ().enabled);
	}

	[Fact]
	public void MoodBarsSpanTheMoodsAndTheResponseShowsFiveSeconds ()
	{
		Office ();
		Boss.addToHappiness (-50);
		Coworker.addToHappiness (50);
		Play ("wait 0.05");
		// A mood of -50 gives an empty boss bar, and +50 gives a coworker bar as wide as its
		// frame.
		Assert.Equal (0, Shown ("boss bar").width);
		Assert.Equal (Shown ("bar frame").width, Shown ("coworker bar").width);
		HUD.getInstance ().setResponse ("Noted.");
		Play ("wait 4.9");
		Assert.True (Shows ("Noted."));
		Play ("wait 0.2");
		Assert.False (Shows ("Noted."));
	}

	[Fact]
	public void ClockRunsAMinuteASecondAndANewDayAfterEightHours ()
	{
		Office ();
		Assert.True (Shows ("MON 9 :0 0"));
		Play ("wait 1.1");
		Assert.True (Shows ("MON 9 :0 1"));
		timeManager time = Find<timeManager> ();
		// The arguments are minutes then hours: 9:01 plus 3 h 10 gives 12:11.
		time.addTime (10, 3);
		Play ("wait 0.05");
		Assert.True (Shows ("MON 12 :1 1"));
		// Five more hours reach 17:11, past the eight-hour day, so the clock rolls to TUE 9:00.
		time.addTime (0, 5);
		Play ("wait 0.05");
		Assert.True (Shows ("TUE 9 :0 0"));
		Assert.True (Shows ("New Day"));
		Play ("wait 5.1");
		Assert.False (Shows ("New Day"));
	}

	[Fact]
	public void EscapePausesTheClockCoworkersAndDotsUntilResume ()
	{
		Office ();
		timeManager time = Find<timeManager> ();
		Play ("key Escape");
		Assert.True (Shows ("Game Paused"));
		Assert.All (time.allcoworkers, coworker => Assert.False (coworker.enabled));
		Assert.All (time.allevents, dot => Assert.False (dot.enabled));
		Play ("wait 2");
		Click ("Resume");
		// The two-second wait while paused must not move the clock.
		Assert.True (Shows ("MON 9 :0 0"));
		Assert.All (time.allcoworkers, coworker => Assert.True (coworker.enabled));
		Assert.All (time.allevents, dot => Assert.True (dot.enabled));
		Play ("key Escape");
		Click ("Exit");
		Assert.NotEmpty (PlayerLoop.components.OfType<GameMenu> ());
	}

	[Fact]
	public void WeekEndsWithOneOfFourOutcomes ()
	{
		var outcomes = new[] {
			(boss: 9, coworkers: 0, music: "victory music", text: "Congratulations! You got the raise."),
			(boss: 9, coworkers: -1, music: "defeat music", text: "Congratulations! You got the raise. However, the coworkers ambush you in the back alley. While healing from many broken bones, the Boss just replaces you."),
			(boss: 8, coworkers: -1, music: "defeat music", text: "You're Fired!"),
			(boss: 8, coworkers: 0, music: "defeat music", text: "No promotion, but at least you still have a job.")
		};
		foreach (var outcome in outcomes) {
			Boss.happiness = outcome.boss;
			Coworker.addToHappiness (outcome.coworkers - Coworker.getHappiness ());
			Office ();
			timeManager time = Find<timeManager> ();
			// Four jumps of eight hours take MON to FRI.
			for (int day = 1; day < time.maxDays; day++) {
				time.addTime (0, 8);
				Play ("wait 0.05");
			}
			Assert.True (Shows ("FRI 9 :0 0"));
			time.addTime (0, 8);
			Play ("wait 0.05");
			Assert.True (Shows (outcome.text));
			Assert.All (time.allcoworkers, coworker => Assert.False (coworker.enabled));
			Assert.All (time.allevents, dot => Assert.False (dot.enabled));
			// Show never runs in the tests, so sounds keeps every start and its last entry is the
			// latest.
			Assert.Equal (outcome.music, PlayerLoop.sounds.Last ().gameObject.name);
			Assert.False (time.gameMusic.isPlaying);
			Click ("Quit Game");
			Assert.NotEmpty (PlayerLoop.components.OfType<GameMenu> ());
		}
	}

	[Fact]
	public void GameTimerDisablesItselfAtMaxTime ()
	{
		Office ();
		GameManager timer = Find<GameManager> ();
		// With the office frame added, this plays 59.05 s, still under the 60 s limit. The next
		// 1.1 s passes it.
		Play ("wait " + (timer.maxTime - 1));
		Assert.True (timer.enabled);
		Play ("wait 1.1");
		Assert.False (timer.enabled);
	}
}
