// A plain stand-in for the Unity engine, so that the game's scripts build and run here; it is not the engine.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static float Distance (Vector2 a, Vector2 b) {
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }

		public float magnitude {
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 Normalize (Vector3 v) {
			float m = v.magnitude;
			return m > 1e-5f ? v / m : zero;
		}

		/// <summary>
		/// The angle between two directions in degrees.
		/// </summary>
		public static float Angle (Vector3 from, Vector3 to) {
			float d = Dot(Normalize(from), Normalize(to));
			return (float)(Math.Acos(Math.Clamp(d, -1, 1)) * 180 / Math.PI);
		}

		public override string ToString () {
			return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")";
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		public static Quaternion Inverse (Quaternion q) {
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		internal Quaternion Normalized () {
			float m = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
			return m < 1e-6f ? identity : new Quaternion(x / m, y / m, z / m, w / m);
		}

		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			double half = angle * Math.PI / 360;
			Vector3 a = Vector3.Normalize(axis) * (float)Math.Sin(half);
			return new Quaternion(a.x, a.y, a.z, (float)Math.Cos(half));
		}

		/// <summary>
		/// Turns z degrees around z, then x around x, then y around y, as the engine does.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) {
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		/// <summary>
		/// The rotation that faces forward with the world's up kept up.
		/// </summary>
		public static Quaternion LookRotation (Vector3 forward) {
			Vector3 f = Vector3.Normalize(forward);
			float yaw = (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI);
			float pitch = (float)(-Math.Asin(Math.Clamp(f.y, -1, 1)) * 180 / Math.PI);
			return Euler(pitch, yaw, 0);
		}
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;

		public static float Sin (float f) { return (float)Math.Sin(f); }
		public static float Cos (float f) { return (float)Math.Cos(f); }
		public static float Floor (float f) { return (float)Math.Floor(f); }
		public static float Sign (float f) { return f >= 0 ? 1 : -1; }
	}

	public static class Random {
		static System.Random generator = new System.Random();

		/// <summary>
		/// Only settable in this stub, while Unity's Random.seed can also be read; setting it makes
		/// a new System.Random with that seed, so later Range calls repeat.
		/// </summary>
		public static int seed {
			set { generator = new System.Random(value); }
		}

		public static int Range (int min, int max) {
			return max <= min ? min : generator.Next(min, max);
		}

		public static float Range (float min, float max) {
			return min + generator.Next(0, (1 << 24) + 1) / (float)(1 << 24) * (max - min);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
	}
}
