// A stand-in for the Unity engine, which is not rebuilt: the player loop that loads scenes and plays
// frames, with the time, input, screen, application and log that the scripts read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Plays the scenes as a Unity player would. The host fills in the scenes and the layer names,
	/// then gives each frame its length and input.
	/// </summary>
	public static class PlayerLoop
	{
		/// <summary>
		/// By build index: each builds that scene's objects.
		/// </summary>
		public static readonly List<Action> scenes = new List<Action> ();
		/// <summary>
		/// The layer names, by layer, as the tag manager holds them.
		/// </summary>
		public static readonly string[] layers = new string[32];
		/// <summary>
		/// The components of the scene that is played, in creation order.
		/// </summary>
		public static readonly List<Component> components = new List<Component> ();
		/// <summary>
		/// What the GUI drew in the last frame.
		/// </summary>
		public static readonly List<Drawn> drawn = new List<Drawn> ();
		/// <summary>
		/// The sounds started; the host clears it once it has shown them.
		/// </summary>
		public static readonly List<AudioSource> sounds = new List<AudioSource> ();
		public static bool quit;
		internal static int levelToLoad = -1;

		public struct Drawn
		{
			public string kind;
			public Rect rect;
			public string text;
		}

		/// <summary>
		/// Replaces the scene's objects with those of the scene at this build index; statics stay.
		/// </summary>
		public static void Load (int index)
		{
			components.Clear ();
			scenes [index] ();
		}

		/// <summary>
		/// One frame: Start before the first Update of each enabled behaviour, then Update, then OnGUI.
		/// A click is a left mouse press at a screen point in pixels from the top left.
		/// </summary>
		public static void Frame (float length, Vector2? click = null, KeyCode? key = null)
		{
			Time.deltaTime = length;
			Input.click = click != null;
			if (click != null) {
				Input.mousePosition = new Vector3 (click.Value.x, Screen.height - click.Value.y, 0);
			}
			Input.key = key;
			GUI.clickUsed = false;
			drawn.Clear ();
			List<MonoBehaviour> behaviours = components.OfType<MonoBehaviour> ().ToList ();
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.enabled && !behaviour.started) {
					behaviour.started = true;
					Call (behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				Call (behaviour, "Update");
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				Call (behaviour, "OnGUI");
			}
			if (levelToLoad >= 0) {
				int index = levelToLoad;
				levelToLoad = -1;
				Load (index);
			}
		}

		private static void Call (MonoBehaviour behaviour, string message)
		{
			MethodInfo method = behaviour.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (behaviour.enabled && method != null) {
				method.Invoke (behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		internal static bool click;
		internal static KeyCode? key;

		/// <summary>
		/// In pixels from the bottom left of the screen.
		/// </summary>
		public static Vector3 mousePosition { get; internal set; }

		public static bool anyKeyDown {
			get { return click || key != null; }
		}

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && click;
		}

		public static bool GetMouseButton (int button)
		{
			return button == 0 && click;
		}

		public static bool GetButtonDown (string buttonName)
		{
			return buttonName == "Fire1" && click;
		}

		public static bool GetKeyDown (KeyCode pressed)
		{
			return key == pressed;
		}
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }

		public static void SetResolution (int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Application
	{
		public static string dataPath {
			get { return AppContext.BaseDirectory; }
		}

		/// <summary>
		/// The scene is replaced once the current frame is over.
		/// </summary>
		public static void LoadLevel (int index)
		{
			PlayerLoop.levelToLoad = index;
		}

		public static void Quit ()
		{
			PlayerLoop.quit = true;
		}
	}

	public static class Debug
	{
		/// <summary>
		/// As in a release player.
		/// </summary>
		public static bool isDebugBuild {
			get { return false; }
		}

		public static void Log (object message)
		{
			Console.Error.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.Error.WriteLine ("Error: " + message);
		}

		/// <summary>
		/// There is no editor to pause, as in a player; it is only logged.
		/// </summary>
		public static void Break ()
		{
			Log ("Debug.Break");
		}
	}
}
