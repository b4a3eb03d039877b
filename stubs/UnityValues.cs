// Stands in for the Unity engine's value types and static services (namespace UnityEngine): only
// the members that the scripts in src/ and the start call, written from those calls. Screen, Time
// and Input are set by the frame loop and the start, as the engine and the device would set them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 one = new Vector3(1, 1, 1);

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static float Distance(Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		// A vector too short to have a direction normalises to zero.
		public static Vector3 Normalize(Vector3 value) {
			float length = Distance(value, zero);
			return length > 1e-5f ? value * (1f / length) : zero;
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {
		/// <summary>
		/// Unity's Quaternion has x, y, z and w fields, and its identity has w equal to 1. This
		/// stub has no fields, so identity is only the default value.
		/// </summary>
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Matrix4x4 {
		public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;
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

	public struct Color {
		public float r, g, b, a;

		public static readonly Color white = new Color(1, 1, 1, 1);
		public static readonly Color red = new Color(1, 0, 0, 1);
		public static readonly Color green = new Color(0, 1, 0, 1);

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static bool operator ==(Color c, Color d) {
			return c.r == d.r && c.g == d.g && c.b == d.b && c.a == d.a;
		}

		public static bool operator !=(Color c, Color d) {
			return !(c == d);
		}

		public override bool Equals(object other) {
			return other is Color && this == (Color)other;
		}

		public override int GetHashCode() {
			return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode();
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public static class Mathf {
		public static float Abs(float f) {
			return Math.Abs(f);
		}

		public static float Sin(float f) {
			return (float)Math.Sin(f);
		}
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
	}

	public enum KeyCode {
		None,
		/// <summary>
		/// In Unity Escape has the value 27, while here it is 1.
		/// </summary>
		Escape
	}

	// A tap or a key press is set by the start and lasts one frame.
	public static class Input {
		public static Vector3 mousePosition;
		static bool mouseDown;
		static KeyCode keyDown;

		public static bool GetKeyDown(KeyCode key) {
			return key != KeyCode.None && key == keyDown;
		}

		/// <summary>
		/// Only button 0 can report a press in this stub, unlike Unity, which also reports buttons
		/// 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) {
			return button == 0 && mouseDown;
		}

		public static void Tap(Vector3 position) {
			mousePosition = position;
			mouseDown = true;
		}

		public static void Press(KeyCode key) {
			keyDown = key;
		}

		internal static void Clear() {
			mouseDown = false;
			keyDown = KeyCode.None;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine("log: " + message);
		}
	}

	// Kept in memory and, when the start names a file, written through to it as key=value lines.
	public static class PlayerPrefs {
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		public static void UseFile(string path) {
			file = path;
			values.Clear();
			if (path != null && File.Exists(path)) {
				foreach (string line in File.ReadAllLines(path)) {
					int eq = line.IndexOf('=');
					if (eq > 0) {
						values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
					}
				}
			}
		}

		public static int GetInt(string key, int defaultValue) {
			string value;
			return values.TryGetValue(key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue) {
			string value;
			return values.TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value) {
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		static void Set(string key, string value) {
			values[key] = value;
			if (file != null) {
				File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
			}
		}
	}
}
