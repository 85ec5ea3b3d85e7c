// Stand-in for the Unity 4 engine (UnityEngine), not the engine itself: value types, input, time,
// screen, application, PlayerPrefs and Resources, with only what the scripts and the host use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static float Distance(Vector2 a, Vector2 b) {
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }

		public override string ToString() {
			return string.Format("({0:0.0#}, {1:0.0#})", x, y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0) {
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 Scale(Vector3 a, Vector3 b) {
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float m = d.magnitude;
			if(m <= maxDistanceDelta || m == 0) {
				return target;
			}
			return current + d / m * maxDistanceDelta;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object o) {
			return o is Vector3 && this == (Vector3)o;
		}

		public override int GetHashCode() {
			return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
		}

		public override string ToString() {
			return string.Format("({0:0.0#}, {1:0.0#}, {2:0.0#})", x, y, z);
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

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }

		/// <summary>
		/// This stub compares each channel exactly. Unity compares colors approximately, as
		/// four-component vectors.
		/// </summary>
		public static bool operator ==(Color p, Color q) { return p.r == q.r && p.g == q.g && p.b == q.b && p.a == q.a; }
		public static bool operator !=(Color p, Color q) { return !(p == q); }

		public override bool Equals(object o) {
			return o is Color && this == (Color)o;
		}

		public override int GetHashCode() {
			return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode();
		}
	}

	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int i) { return Math.Abs(i); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
	}

	public static class Random {
		static readonly System.Random rng = new System.Random();

		/// <summary>min inclusive, max exclusive.</summary>
		public static int Range(int min, int max) {
			return max <= min ? min : rng.Next(min, max);
		}

		/// <summary>
		/// NextDouble is below 1, so max never comes back here. Unity's float Range includes max.
		/// </summary>
		public static float Range(float min, float max) {
			return min + (float)rng.NextDouble() * (max - min);
		}
	}

	public static class Screen {
		/// <summary>
		/// The size is fixed in this stub. Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public static class Time {
		/// <summary>
		/// Every frame lasts exactly 1/30 s here. In Unity, deltaTime is the measured length of the
		/// last frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 30f; } }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }

		internal static void Advance() {
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public enum KeyCode {
		None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Escape
	}

	public struct Touch {
		public Vector2 position;
	}

	public static class Input {
		static readonly HashSet<KeyCode> keys_down = new HashSet<KeyCode>();
		static Touch[] touches = new Touch[0];

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) {
			return touches[index];
		}

		public static bool GetKeyDown(KeyCode key) {
			return keys_down.Contains(key);
		}

		/// <summary>Host: the key goes down in the next frame.</summary>
		public static void PressKey(KeyCode key) {
			keys_down.Add(key);
		}

		/// <summary>Host: the fingers now on the screen (none to lift them).</summary>
		public static void SetTouches(params Vector2[] positions) {
			touches = new Touch[positions.Length];
			for(int i = 0; i < positions.Length; i++) {
				touches[i].position = positions[i];
			}
		}

		internal static void EndFrame() {
			keys_down.Clear();
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		/// <summary>Deferred to the end of the frame.</summary>
		public static void LoadLevel(string name) {
			Engine.LoadLevel(name);
		}

		/// <summary>No browser or store here: the URL is written to the log.</summary>
		public static void OpenURL(string url) {
			Debug.Log("OpenURL " + url);
		}
	}

	/// <summary>In memory; kept in a JSON file when the host names one.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string file;

		/// <summary>Host: loads the prefs from path (if it exists) and saves every change there.</summary>
		public static void UseFile(string path) {
			file = path;
			prefs.Clear();
			if(File.Exists(path)) {
				foreach(KeyValuePair<string, JsonElement> p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))) {
					prefs[p.Key] = p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString();
				}
			}
		}

		public static int GetInt(string key, int defaultValue = 0) {
			object v;
			return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "") {
			object v;
			return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetInt(string key, int value) {
			prefs[key] = value;
			Save();
		}

		public static void SetString(string key, string value) {
			prefs[key] = value;
			Save();
		}

		public static bool HasKey(string key) {
			return prefs.ContainsKey(key);
		}

		public static void DeleteKey(string key) {
			prefs.Remove(key);
			Save();
		}

		public static void DeleteAll() {
			prefs.Clear();
			Save();
		}

		public static void Save() {
			if(file != null) {
				File.WriteAllText(file, JsonSerializer.Serialize(prefs));
			}
		}

		/// <summary>Host: every key and value, for the text view.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All() {
			return new Dictionary<string, object>(prefs);
		}
	}

	public static class Resources {
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>Host: registers an asset; a GameObject leaves the scene and becomes a prefab.</summary>
		public static void Register(string path, Object asset) {
			if(asset is GameObject) {
				Engine.RemoveRoot((GameObject)asset);
			}
			assets[path] = asset;
		}

		public static Object Load(string path) {
			Object asset;
			return assets.TryGetValue(path, out asset) ? asset : null;
		}

		public static T Load<T>(string path) where T : Object {
			return Load(path) as T;
		}
	}
}
