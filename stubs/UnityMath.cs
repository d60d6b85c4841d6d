// Stand-in for the engine's maths types (UnityEngine, not rebuilt): just the members the scripts and the host call.
using System;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one => new Vector3 (1, 1, 1);
		public float magnitude => MathF.Sqrt (Dot (this, this));
		public Vector3 normalized => magnitude > 0 ? this / magnitude : this;
		internal float this [int i] => i == 0 ? x : i == 1 ? y : z;

		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
		public override string ToString () => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	public struct Quaternion
	{
		N.Quaternion q;

		public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };

		public static Quaternion Euler (float x, float y, float z) => new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll (y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad) };
		public static Quaternion Euler (Vector3 euler) => Euler (euler.x, euler.y, euler.z);
		public static Quaternion Inverse (Quaternion rotation) => new Quaternion { q = N.Quaternion.Inverse (rotation.q) };

		public Vector3 eulerAngles {
			get {
				float x = q.X, y = q.Y, z = q.Z, w = q.W;
				return new Vector3 (Degrees (MathF.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1))), Degrees (MathF.Atan2 (2 * (w * y + x * z), 1 - 2 * (x * x + y * y))), Degrees (MathF.Atan2 (2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
			}
		}

		static float Degrees (float radians) => Mathf.Repeat (radians / Mathf.Deg2Rad, 360);

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };
		public static Vector3 operator * (Quaternion rotation, Vector3 point)
		{
			N.Vector3 v = N.Vector3.Transform (new N.Vector3 (point.x, point.y, point.z), rotation.q);
			return new Vector3 (v.X, v.Y, v.Z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red => new Color (1, 0, 0, 1);
		public static Color white => new Color (1, 1, 1, 1);
	}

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
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds (Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 extents => size / 2;
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;

		public bool Contains (Vector3 point)
		{
			Bounds box = this;
			return Enumerable.Range (0, 3).All (i => point [i] > box.min [i] && point [i] < box.max [i]);
		}

		public bool Intersects (Bounds other)
		{
			Bounds box = this;
			return Enumerable.Range (0, 3).All (i => box.min [i] <= other.max [i] && other.min [i] <= box.max [i]);
		}
	}

	public struct Plane
	{
		public Vector3 normal;
		public float distance;

		public Plane (Vector3 normal, Vector3 point)
		{
			this.normal = normal.normalized;
			distance = -Vector3.Dot (this.normal, point);
		}

		public float GetDistanceToPoint (Vector3 point) => Vector3.Dot (normal, point) + distance;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Transform transform => collider.transform;
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = MathF.PI / 180;

		public static float Repeat (float t, float length) => t - MathF.Floor (t / length) * length;
		public static float PingPong (float t, float length) => length - MathF.Abs (Repeat (t, length * 2) - length);

		public static float LerpAngle (float a, float b, float t)
		{
			float delta = Repeat (b - a, 360);
			return a + (delta > 180 ? delta - 360 : delta) * Math.Clamp (t, 0, 1);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static void InitState (int seed) => random = new System.Random (seed);
		public static int Range (int min, int max) => max > min ? random.Next (min, max) : min;
		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);

		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do v = new Vector3 (Range (-1f, 1f), Range (-1f, 1f), Range (-1f, 1f));
				while (v.magnitude > 1);
				return v;
			}
		}
	}
}
