using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: builds the four scenes in code, as the Unity scenes would hold them, with blank
/// placeholder art, and plays them from typed input, printing what each last frame shows.
/// </summary>
public static class Program
{
	/// <summary>
	/// Every frame lasts this long, so a wait of SECONDS becomes about SECONDS / 0.05 frames.
	/// </summary>
	public const float frameLength = 0.05f;
	/// <summary>
	/// The floor tiles go on this layer, and AddScenes names it "floor" so that a lookup by that
	/// name finds it.
	/// </summary>
	public const int floorLayer = 8;

	static void Main ()
	{
		AddScenes ();
		// The first frame runs each behaviour's Start and draws the menu before any input is read.
		PlayerLoop.Load (0);
		PlayerLoop.Frame (frameLength);
		Show ();
		string line;
		// The loop stops once a script has called Application.Quit or the input ends.
		while (!PlayerLoop.quit && (line = Console.ReadLine ()) != null) {
			if (Play (line)) {
				Show ();
			} else {
				Console.WriteLine ("Commands: click X Y, key NAME, wait SECONDS");
			}
		}
	}

	/// <summary>
	/// The order of the Adds sets the build index: 0 is the menu, 1 the office, 2 the instructions
	/// and 3 the credits. The tests load scenes by these numbers. Each call appends four more
	/// scenes.
	/// </summary>
	public static void AddScenes ()
	{
		// 1024 by 768 pixels is the screen that the camera maths and the click coordinates use.
		Screen.SetResolution (1024, 768, false);
		PlayerLoop.layers [floorLayer] = "floor";
		PlayerLoop.scenes.Add (StartMenu);
		PlayerLoop.scenes.Add (Office);
		PlayerLoop.scenes.Add (InstructionsScene);
		PlayerLoop.scenes.Add (CreditsScene);
	}

	/// <summary>
	/// Plays one typed command; false when it can't be read. A click or a key is followed by a frame
	/// with no input, which shows what it did.
	/// </summary>
	public static bool Play (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float x, y;
		KeyCode key;
		if (words.Length == 3 && words [0] == "click" && float.TryParse (words [1], out x) && float.TryParse (words [2], out y)) {
			PlayerLoop.Frame (frameLength, new Vector2 (x, y));
			// x now holds one frame's length, so the loop below plays exactly one empty frame
			// after the click.
			x = frameLength;
		} else if (words.Length == 2 && words [0] == "key" && Enum.TryParse (words [1], out key)) {
			PlayerLoop.Frame (frameLength, null, key);
			x = frameLength;
		} else if (words.Length != 2 || words [0] != "wait" || !float.TryParse (words [1], out x)) {
			return false;
		}
		// Frames run while their count is below x / frameLength: "wait 0.12" gives 2.4, so three
		// frames. The loop stops early if a frame sets quit.
		for (int frame = 0; frame < x / frameLength && !PlayerLoop.quit; frame++) {
			PlayerLoop.Frame (frameLength);
		}
		return true;
	}

	/// <summary>
	/// Where a transform stands on the screen, in pixels from the top left, as clicks are given.
	/// </summary>
	public static Vector2 ScreenPoint (Transform transform)
	{
		// With the camera at the origin, 10 world units tall over 768 pixels, the world point (0,
		// -2) maps to (512, 230.4) from the bottom. Flipping gives (512, 537.6).
		Vector3 point = Camera.main.WorldToScreenPoint (transform.position);
		return new Vector2 (point.x, Screen.height - point.y);
	}

	static void Show ()
	{
		foreach (PlayerLoop.Drawn drawn in PlayerLoop.drawn) {
			Rect r = drawn.rect;
			Console.WriteLine ("{0} ({1:0.#}, {2:0.#}, {3:0.#}, {4:0.#}) {5}", drawn.kind, r.x, r.y, r.width, r.height, drawn.text);
		}
		foreach (SpriteRenderer sprite in PlayerLoop.components.OfType<SpriteRenderer> ()) {
			if (sprite.enabled && sprite.sprite != null) {
				Vector2 point = ScreenPoint (sprite.transform);
				Console.WriteLine ("Sprite {0}: {1} at {2:0} {3:0}", sprite.gameObject.name, sprite.sprite.name, point.x, point.y);
			}
		}
		foreach (AudioSource sound in PlayerLoop.sounds) {
			Console.WriteLine ("Sound {0}", sound.gameObject.name);
		}
		// Clearing here means each sound start is printed once.
		PlayerLoop.sounds.Clear ();
	}

	static void StartMenu ()
	{
		AddCamera ();
		GameMenu menu = Add<GameMenu> ("GameMenu", 0, 0);
		menu.background = new Texture { name = "menu background" };
		menu.style = new GUIStyle ();
	}

	static void InstructionsScene ()
	{
		AddCamera ();
		Add<Instructions> ("Instructions", 0, 0).instruct = new Texture { name = "instructions" };
	}

	static void CreditsScene ()
	{
		AddCamera ();
		Add<Credits> ("Credits", 0, 0).creditImage = new Texture { name = "credits" };
	}

	/// <summary>
	/// The camera shows 13.3 by 10 world units around the origin, 76.8 pixels a unit.
	/// </summary>
	static void Office ()
	{
		AddCamera ();
		// The floor is eight 1 by 1 tiles, with x from -1 to 2 and y from -3 to -2.
		for (int x = -1; x <= 2; x++) {
			for (int y = -3; y <= -2; y++) {
				BoxCollider2D tile = Add<BoxCollider2D> ("floor", x, y);
				tile.gameObject.layer = floorLayer;
				tile.gameObject.AddComponent<SpriteRenderer> ().sprite = Art ("floor");
			}
		}

		// The player starts on the tile at (0, -2).
		PlayerController player = Walker<PlayerController> ("Player", 0, -2);
		player.gameObject.AddComponent<Player> ();

		// The boss's loop, with one cross link, so every node has two or three links.
		MoveNode[] loop = { Node (-2, 3), Node (2, 3), Node (2, -1), Node (-2, -1) };
		for (int i = 0; i < loop.Length; i++) {
			Link (loop [i], loop [(i + 1) % loop.Length]);
		}
		// This cross link gives (-2, 3) and (2, -1) three links each. The other two nodes keep two
		// links.
		Link (loop [0], loop [2]);
		Boss boss = Walker<Boss> ("Boss", -2, 3);
		// The boss stands on the spot of loop[0] but has its node set to the neighbour (2, 3).
		boss.node = loop [1];

		// The coworkers' corridor, with a dead end at each side.
		MoveNode[] corridor = { Node (-5, -4), Node (-2, -4), Node (2, -4), Node (5, -4) };
		// This forms a chain, so the two end nodes each have a single link.
		for (int i = 1; i < corridor.Length; i++) {
			Link (corridor [i - 1], corridor [i]);
		}
		Coworker left = Walker<Coworker> ("Coworker 1", -5, -4);
		// Each coworker stands on an end node and has its node set to the inner neighbour.
		left.node = corridor [1];
		Coworker right = Walker<Coworker> ("Coworker 2", 5, -4);
		right.node = corridor [2];

		// All dots' SoundPools share this one list.
		List<AudioSource> sounds = new List<AudioSource> { Sound ("phone ring"), Sound ("knock") };
		// keys and spots are read by the same index and must stay the same length, nine each. The
		// empty key gives the name "dot" after Trim.
		string[] keys = { "john", "mdesk", "bob", "cooler", "mary", "jane", "kitchen", "scanner", "" };
		Vector2[] spots = { new Vector2 (-3, 4), new Vector2 (-1, 4), new Vector2 (1, 4), new Vector2 (3, 4), new Vector2 (5, 4), new Vector2 (-3, 1), new Vector2 (-1, 1), new Vector2 (4, 1), new Vector2 (6, 1) };
		List<EventDot> dots = new List<EventDot> ();
		for (int i = 0; i < keys.Length; i++) {
			EventDot dot = Add<EventDot> (("dot " + keys [i]).Trim (), spots [i].x, spots [i].y);
			dot.key = keys [i];
			dot.eventButton = new GUIStyle ();
			dot.dialogBox = new GUIStyle ();
			dot.gameObject.AddComponent<SpriteRenderer> ().sprite = Art ("dot");
			// The collider stays on layer 0, not the floor layer, so clicking a dot is not a floor
			// click.
			dot.gameObject.AddComponent<BoxCollider2D> ().size = new Vector2 (0.5f, 0.5f);
			dot.gameObject.AddComponent<SoundPool> ().sounds = sounds;
			dots.Add (dot);
		}

		HUD hud = Add<HUD> ("HUD", 0, 0);
		hud.bossBar = new Texture { name = "boss bar" };
		hud.bossColor = new Color (1, 0, 0);
		hud.coworkBar = new Texture { name = "coworker bar" };
		hud.coworkColor = new Color (0, 0, 1);
		hud.thing = new Texture { name = "bar frame" };
		hud.responseStyle = new GUIStyle ();

		timeManager time = Add<timeManager> ("timeManager", 0, 0);
		time.allcoworkers = new List<Coworker> { left, right };
		time.allevents = dots;
		time.player = player;
		time.boss = boss;
		time.style = new GUIStyle ();
		time.announceStyle = new GUIStyle ();
		time.pauseStyle = new GUIStyle ();
		time.buttonStyle = new GUIStyle ();
		time.gameMusic = Sound ("game music");
		time.victoryMusic = Sound ("victory music");
		time.defeatMusic = Sound ("defeat music");
		// Play On Awake.
		time.gameMusic.Play ();

		// The GameManager behaviour turns itself off once 60 seconds have been played.
		Add<GameManager> ("GameManager", 0, 0).maxTime = 60;
		Add<EventsFile> ("EventsFile", 0, 0);
	}

	static void AddCamera ()
	{
		Add<Camera> ("Main Camera", 0, 0).transform.position = new Vector3 (0, 0, -10);
	}

	static T Add<T> (string name, float x, float y) where T : Component, new()
	{
		// The new object joins PlayerLoop.components, which is the scene being built.
		GameObject gameObject = new GameObject (name);
		gameObject.transform.position = new Vector3 (x, y, 0);
		return gameObject.AddComponent<T> ();
	}

	static Sprite Art (string name)
	{
		return new Sprite { name = name };
	}

	static AudioSource Sound (string name)
	{
		return Add<AudioSource> (name, 0, 0);
	}

	static MoveNode Node (float x, float y)
	{
		MoveNode node = Add<MoveNode> ("MoveNode", x, y);
		// The list must exist before Link adds to it.
		node.connectedNodes = new List<MoveNode> ();
		return node;
	}

	static void Link (MoveNode a, MoveNode b)
	{
		// Links go both ways. Linking the same pair twice adds each node twice.
		a.connectedNodes.Add (b);
		b.connectedNodes.Add (a);
	}

	/// <summary>
	/// Boss, Coworker and PlayerController each have a sprite and four walk frames.
	/// </summary>
	static T Walker<T> (string name, float x, float y) where T : Component, new()
	{
		T walker = Add<T> (name, x, y);
		walker.gameObject.AddComponent<SpriteRenderer> ().sprite = Art (name);
		// The walk frame fields are set through dynamic binding. A T without walkOne to walkFour
		// fails only at run time, with a binder exception.
		dynamic frames = walker;
		frames.walkOne = Art (name + " walk 1");
		frames.walkTwo = Art (name + " walk 2");
		frames.walkThree = Art (name + " walk 3");
		frames.walkFour = Art (name + " walk 4");
		return walker;
	}
}
