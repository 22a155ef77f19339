// Stand-in for the Unity engine's static services (UnityEngine): Time, Application, Input, Physics, Random, Debug, PlayerPrefs, TouchScreenKeyboard and the coroutine yield types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {
	public static class Time {
		internal static double now;
		internal static double fixedNow;
		internal static bool inFixedStep;

		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime { get { return (float)fixedNow; } }
		public static int frameCount { get; internal set; }
	}

	public static class Application {
		public static int targetFrameRate { get; set; } = -1;

		public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;

		public static void Quit() {
			EngineHost.quitRequested = true;
		}

		public static void LoadLevel(int index) {
			SceneManagement.SceneManager.LoadScene(index);
		}
	}

	public static class Input {
		internal static Vector3 pointer;
		internal static bool mouseDown;
		internal static bool touchBegan;
		internal static bool escapeDown;

		public static Vector3 mousePosition { get { return pointer; } }

		public static bool GetMouseButtonDown(int button) {
			// Only the left button (0) can read as pressed, while Unity also reports buttons 1 and
			// 2.
			return button == 0 && mouseDown;
		}

		/// <summary>
		/// At most one touch, always in the Began phase, unlike Unity, which tracks several touches
		/// through every phase.
		/// </summary>
		public static int touchCount { get { return touchBegan ? 1 : 0; } }

		public static Touch GetTouch(int index) {
			if (!touchBegan || index != 0) {
				throw new ArgumentException("Index out of bounds.");
			}
			Touch touch = new Touch();
			touch.position = pointer;
			touch.phase = TouchPhase.Began;
			return touch;
		}

		public static bool GetKeyDown(KeyCode key) {
			// Escape is the only key that can read as pressed.
			return key == KeyCode.Escape && escapeDown;
		}

		internal static void clear() {
			mouseDown = false;
			touchBegan = false;
			escapeDown = false;
		}
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			// The ray's direction is ignored: the hit is the object the runtime finds at the
			// origin, whereas Unity casts along the direction to the nearest collider.
			GameObject target = Runtime.pointed(ray.origin);
			if (target == null || !target.activeInHierarchy) {
				return false;
			}
			foreach (Collider collider in target.GetComponents<Collider>()) {
				if (collider.enabled) {
					hitInfo.collider = collider;
					return true;
				}
			}
			return false;
		}
	}

	public static class Random {
		internal static System.Random generator = new System.Random();

		public static int Range(int min, int max) {
			return max <= min ? min : generator.Next(min, max);
		}

		public static float Range(float min, float max) {
			// NextDouble stays below 1, so max itself is never returned, while Unity's float Range
			// includes max.
			return min + (float)generator.NextDouble() * (max - min);
		}

	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception) {
			Console.WriteLine("Exception: " + exception);
		}
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string path;

		internal static void load(string file) {
			path = file;
			values.Clear();
			if (!File.Exists(path)) {
				return;
			}
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8)) {
				string[] parts = line.Split('\t');
				if (parts.Length != 3) {
					continue;
				}
				string key = unescape(parts[1]);
				string value = unescape(parts[2]);
				switch (parts[0]) {
				case "i":
					values[key] = int.Parse(value, CultureInfo.InvariantCulture);
					break;
				case "f":
					values[key] = float.Parse(value, CultureInfo.InvariantCulture);
					break;
				case "s":
					values[key] = value;
					break;
				}
			}
		}

		static void write() {
			if (path == null) {
				return;
			}
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in values) {
				string type = pair.Value is int ? "i" : (pair.Value is float ? "f" : "s");
				string value = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				text.Append(type).Append('\t').Append(escape(pair.Key)).Append('\t').Append(escape(value)).Append('\n');
			}
			File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
		}

		static string escape(string s) {
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string unescape(string s) {
			StringBuilder result = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					i++;
					result.Append(s[i] == 't' ? '\t' : (s[i] == 'n' ? '\n' : (s[i] == 'r' ? '\r' : s[i])));
				} else {
					result.Append(s[i]);
				}
			}
			return result.ToString();
		}

		public static int GetInt(string key) {
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue) {
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			// Each set rewrites the whole file at once, while Unity keeps changes in memory until
			// Save or quit.
			values[key] = value;
			write();
		}

		public static float GetFloat(string key, float defaultValue) {
			object value;
			return values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static void SetFloat(string key, float value) {
			values[key] = value;
			write();
		}

		public static string GetString(string key) {
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue) {
			object value;
			return values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value) {
			values[key] = value ?? "";
			write();
		}

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		public static void DeleteKey(string key) {
			if (values.Remove(key)) {
				write();
			}
		}
	}

	public class TouchScreenKeyboard {
		internal static TouchScreenKeyboard open;

		public string text { get; set; }
		public bool done { get; internal set; }
		public bool active { get; set; }

		TouchScreenKeyboard(string text) {
			this.text = text;
			active = true;
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) {
			// keyboardType is ignored.
			open = new TouchScreenKeyboard(text ?? "");
			return open;
		}
	}

	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction {
		internal readonly MonoBehaviour owner;
		internal readonly Stack<System.Collections.IEnumerator> stack = new Stack<System.Collections.IEnumerator>();
		internal double resumeTime;
		internal int resumeFrame;
		internal Coroutine waitingOn;
		internal bool finished;

		internal Coroutine(MonoBehaviour owner, System.Collections.IEnumerator routine) {
			this.owner = owner;
			stack.Push(routine);
		}
	}
}
