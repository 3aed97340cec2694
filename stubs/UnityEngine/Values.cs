// Stand-in for the Unity engine's value types and math (Vector3, Quaternion, Color, Rect, Mathf,
// Random): only what the game's scripts call.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Mathf.Clamp01(t);
			return a + (b - a) * t;
		}

		public static Vector3 Scale(Vector3 a, Vector3 b) {
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }

		public override string ToString() {
			// Prints at most two decimals and drops trailing zeros, so Vector3.one reads (1, 1,
			// 1); Unity pads each part to a fixed number of decimals.
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	/// <summary>
	/// Kept as Euler angles; applied to a vector in Unity's order: z, then x, then y.
	/// </summary>
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion(); } }

		public static Quaternion Euler(float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}

		public static Quaternion Euler(Vector3 euler) {
			return new Quaternion { eulerAngles = euler };
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 e = q.eulerAngles;
			return Turn(Turn(Turn(v, 2, e.z), 0, e.x), 1, e.y);
		}

		static Vector3 Turn(Vector3 v, int axis, float degrees) {
			double r = degrees * Math.PI / 180;
			float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
			if (axis == 0) {
				return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
			}
			if (axis == 1) {
				return new Vector3(v.x * c + v.z * s, v.y, -v.x * s + v.z * c);
			}
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf {
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}

	public static class Random {
		/// <summary>
		/// The upper bound is excluded, as in Unity.
		/// </summary>
		public static int Range(int min, int max) {
			return max <= min ? min : Engine.random.Next(min, max);
		}

		/// <summary>
		/// NextDouble stays below 1, so max itself never comes back here, while Unity's float
		/// overload can return it.
		/// </summary>
		public static float Range(float min, float max) {
			return min + (float)Engine.random.NextDouble() * (max - min);
		}
	}

	public static class Time {
		/// <summary>
		/// A fixed sixtieth of a second in this stub, whatever the frame took; Unity reports the
		/// measured time of the last frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 60; } }
	}
}
