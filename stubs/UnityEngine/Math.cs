// A stand-in for the Unity engine, which is not rebuilt: vectors, random numbers and the 2D
// physics queries, which are point-in-box tests only.
namespace UnityEngine
{
	/// <summary>
	/// Vectors, random numbers and 2D hit tests in the shape of Unity's. The hit tests only check
	/// whether a point lies inside each enabled collider of the scene.
	/// </summary>
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public float magnitude {
			get { return Distance (this, new Vector2 (0, 0)); }
		}

		public static float Distance (Vector2 a, Vector2 b)
		{
			return (float)System.Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude {
			get { return Distance (this, new Vector3 (0, 0, 0)); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)System.Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		public static float Abs (float f)
		{
			return System.Math.Abs (f);
		}
	}

	public static class Random
	{
		private static System.Random random = new System.Random ();

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}

		public static float Range (float min, float max)
		{
			// Unity's float Range can return max; here max is never returned.
			return min + (float)random.NextDouble () * (max - min);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit2D
	{
		public Transform transform;
	}

	public static class LayerMask
	{
		/// <summary>
		/// -1 for a name that no layer has.
		/// </summary>
		public static int NameToLayer (string layerName)
		{
			return System.Array.IndexOf (PlayerLoop.layers, layerName);
		}
	}

	public static class Physics2D
	{
		public static Collider2D OverlapPoint (Vector2 point)
		{
			return ColliderAt (point, ~0);
		}

		/// <summary>
		/// The camera's rays run along z, so the hit is the collider under the ray's start.
		/// </summary>
		public static RaycastHit2D GetRayIntersection (Ray ray, float distance, int layerMask)
		{
			// Unity stops the ray at distance. This stub ignores distance and the ray's direction.
			RaycastHit2D hit = new RaycastHit2D ();
			Collider2D collider = ColliderAt (new Vector2 (ray.origin.x, ray.origin.y), layerMask);
			if (collider != null) {
				hit.transform = collider.transform;
			}
			return hit;
		}

		private static Collider2D ColliderAt (Vector2 point, int layerMask)
		{
			foreach (Component component in PlayerLoop.components) {
				Collider2D collider = component as Collider2D;
				if (collider != null && collider.enabled && (layerMask & 1 << collider.gameObject.layer) != 0 && collider.OverlapPoint (point)) {
					return collider;
				}
			}
			return null;
		}
	}
}
