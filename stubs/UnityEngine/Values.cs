// Stand-in for the engine's value types, enums and small static services (time, input, screen,
// application, logging, maths).
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public float magnitude { get { return (float) Math.Sqrt(x * x + y * y); } }

		public static Vector2 operator *(Vector2 v, float d) { return new Vector2(v.x * d, v.y * d); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 v, float d) { return new Vector3(v.x * d, v.y * d, v.z * d); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1f }; } }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f) {
		}

		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color grey { get { return new Color(.5f, .5f, .5f); } }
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

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum TextureFormat { ARGB32 }

	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int i) { return Math.Abs(i); }
		public static float Sin(float f) { return (float) Math.Sin(f); }
		public static float Pow(float f, float p) { return (float) Math.Pow(f, p); }
		public static int CeilToInt(float f) { return (int) Math.Ceiling(f); }
		public static int RoundToInt(float f) { return (int) Math.Round(f); }
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
	}

	public static class Random {
		static readonly System.Random generator = new System.Random();
		/// <summary>
		/// Values lie in [0, 1) here, while Unity's Random.value can also return 1.
		/// </summary>
		public static float value { get { return (float) generator.NextDouble(); } }
	}

	public static class Time {
		public static float time { get { return Engine.time; } }
	}

	public static class Debug {
		public static void Log(object message) {
			Engine.log(message == null ? "Null" : message.ToString());
		}
	}

	public static class Application {
		/// <summary>
		/// Settable here so a platform can be faked; in Unity it is read-only.
		/// </summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

		/// <summary>
		/// This stub only logs the address, while Unity opens it.
		/// </summary>
		public static void OpenURL(string url) {
			Debug.Log("OpenURL: " + url);
		}
	}

	public static class Screen {
		/// <summary>
		/// These are fixed, settable sizes, while Unity's width and height are read-only and report
		/// the real screen.
		/// </summary>
		public static int width { get; set; } = 768;
		public static int height { get; set; } = 1024;
		public static bool fullScreen { get; set; }
	}

	/// <summary>
	/// Mouse and touch state, set by the host between frames.
	/// </summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static bool mouseReleased;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		/// <summary>
		/// Only button 0 is ever reported in this stub, unlike Unity, which tracks the other
		/// buttons too.
		/// </summary>
		public static bool GetMouseButton(int button) {
			return button == 0 && mouseHeld;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && mouseReleased;
		}

		internal static void endFrame() {
			mouseReleased = false;
			if (touches.Length > 0 && touches[0].phase == TouchPhase.Ended) {
				touches = new Touch[0];
			}
		}
	}
}
