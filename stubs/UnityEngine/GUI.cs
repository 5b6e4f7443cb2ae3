// A stand-in for the Unity engine, which is not rebuilt: the immediate-mode GUI. Nothing is drawn;
// each call is recorded in PlayerLoop.drawn, and a button is pressed by the frame's click.
namespace UnityEngine
{
	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white {
			get { return new Color (1, 1, 1); }
		}
	}

	public class GUIStyle
	{
	}

	public class GUIContent
	{
		public string text;

		public GUIContent (string text)
		{
			this.text = text;
		}
	}

	/// <summary>
	/// Rects are in pixels from the top left of the screen.
	/// </summary>
	public static class GUI
	{
		public static Color color = Color.white;
		internal static bool clickUsed;

		public static bool Button (Rect position, string text, GUIStyle style)
		{
			return Button (position, new GUIContent (text), style);
		}

		/// <summary>
		/// True when the frame's click lands in the button; the first button hit uses the click.
		/// </summary>
		public static bool Button (Rect position, GUIContent content, GUIStyle style)
		{
			Draw ("Button", position, content.text);
			if (Input.click && !clickUsed && position.Contains (new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y))) {
				clickUsed = true;
				return true;
			}
			return false;
		}

		public static void Label (Rect position, string text)
		{
			Draw ("Label", position, text);
		}

		public static void Label (Rect position, string text, GUIStyle style)
		{
			Draw ("Label", position, text);
		}

		public static void Label (Rect position, Texture image)
		{
			Draw ("Label", position, image.name);
		}

		public static void Box (Rect position, string text, GUIStyle style)
		{
			Draw ("Box", position, text);
		}

		public static void DrawTexture (Rect position, Texture image)
		{
			Draw ("Texture", position, image.name);
		}

		private static void Draw (string kind, Rect position, string text)
		{
			PlayerLoop.Drawn drawn = new PlayerLoop.Drawn ();
			drawn.kind = kind;
			drawn.rect = position;
			drawn.text = text;
			PlayerLoop.drawn.Add (drawn);
		}
	}
}
