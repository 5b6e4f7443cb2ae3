// A stand-in for the Unity engine, which is not rebuilt: the objects and components that the
// scripts use. Nothing is drawn and no sound is output.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class GameObject : Object
	{
		public int layer;
		public Transform transform;
		private List<Component> components = new List<Component> ();

		/// <summary>
		/// The new object joins the scene that is being played.
		/// </summary>
		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			PlayerLoop.components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component component in components) {
				if (component is T) {
					return (T)component;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public Collider2D collider2D {
			get { return GetComponent<Collider2D> (); }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		/// <summary>
		/// Moves by the offset; nothing here rotates, so local and world axes are the same.
		/// </summary>
		public void Translate (Vector3 translation)
		{
			position = position + translation;
		}

		public void Translate (float x, float y, float z)
		{
			Translate (new Vector3 (x, y, z));
		}
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
			PlayerLoop.sounds.Add (this);
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	/// <summary>
	/// An orthographic camera: orthographicSize is half the visible height in world units.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main {
			get {
				foreach (Component component in PlayerLoop.components) {
					if (component is Camera) {
						return (Camera)component;
					}
				}
				return null;
			}
		}

		private float unitsPerPixel {
			get { return 2 * orthographicSize / Screen.height; }
		}

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			Vector3 centre = transform.position;
			return new Vector3 (centre.x + (position.x - Screen.width / 2f) * unitsPerPixel, centre.y + (position.y - Screen.height / 2f) * unitsPerPixel, centre.z + position.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 centre = transform.position;
			return new Vector3 ((position.x - centre.x) / unitsPerPixel + Screen.width / 2f, (position.y - centre.y) / unitsPerPixel + Screen.height / 2f, position.z - centre.z);
		}

		public Ray ScreenPointToRay (Vector3 position)
		{
			return new Ray (ScreenToWorldPoint (position), new Vector3 (0, 0, 1));
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public abstract bool OverlapPoint (Vector2 point);
	}

	/// <summary>
	/// A box of the given size centred on its transform.
	/// </summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);

		public override bool OverlapPoint (Vector2 point)
		{
			return Mathf.Abs (point.x - transform.position.x) <= size.x / 2 && Mathf.Abs (point.y - transform.position.y) <= size.y / 2;
		}
	}
}
