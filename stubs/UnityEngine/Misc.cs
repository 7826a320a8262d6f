/*
 * Stand-in for the game engine, not the engine itself: input fed by the example, PlayerPrefs in a
 * plain text file, Resources from the folder beside the program, and components that only remember
 * what they were told (no rendering, no audio device).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Space, Escape }

	public struct Touch {

		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input {

		static List<Touch> s_touches = new List<Touch>();
		static HashSet<KeyCode> s_keys = new HashSet<KeyCode>();

		public static int touchCount {
			get { return s_touches.Count; }
		}

		public static Touch GetTouch(int _index) {
			return s_touches[_index];
		}

		// A touch that begins is also the left mouse button going down, as on a phone.
		public static bool GetMouseButtonDown(int _button) {
			return _button == 0 && s_touches.Any(t => t.phase == TouchPhase.Began);
		}

		public static bool GetKey(KeyCode _key) {
			return s_keys.Contains(_key);
		}

		public static bool GetKeyDown(KeyCode _key) {
			return s_keys.Contains(_key);
		}

		/// <summary>Stand-in only: a touch during the next frame.</summary>
		public static void AddTouch(TouchPhase _phase, Vector2 _position) {
			s_touches.Add(new Touch { phase = _phase, position = _position });
		}

		/// <summary>Stand-in only: a key down during the next frame.</summary>
		public static void PressKey(KeyCode _key) {
			s_keys.Add(_key);
		}

		internal static void Clear() {
			s_touches.Clear();
			s_keys.Clear();
		}
	}

	public static class PlayerPrefs {

		static Dictionary<string, string> s_values = new Dictionary<string, string>();
		static string s_path;

		/// <summary>Stand-in only: keeps the prefs in this file, reading what it holds.</summary>
		public static void Open(string _path) {
			s_path = _path;
			s_values = File.Exists(_path) ? File.ReadAllLines(_path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		public static int GetInt(string _key, int _default = 0) {
			string text;
			int value;
			return s_values.TryGetValue(_key, out text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : _default;
		}

		public static float GetFloat(string _key, float _default = 0f) {
			string text;
			float value;
			return s_values.TryGetValue(_key, out text) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : _default;
		}

		public static void SetInt(string _key, int _value) {
			s_values[_key] = _value.ToString(CultureInfo.InvariantCulture);
		}

		public static void SetFloat(string _key, float _value) {
			s_values[_key] = _value.ToString("R", CultureInfo.InvariantCulture);
		}

		public static void Save() {
			if (s_path != null) {
				File.WriteAllLines(s_path, s_values.Select(p => p.Key + "=" + p.Value));
			}
		}

		public static void DeleteAll() {
			s_values.Clear();
			Save();
		}
	}

	public class TextAsset : Object {

		public string text;
	}

	public class AudioClip : Object { }

	public static class Resources {

		static Dictionary<string, Object> s_prefabs = new Dictionary<string, Object>();

		/// <summary>Stand-in only: what Load answers for a path with no file.</summary>
		public static void Register(string _path, Object _prefab) {
			s_prefabs[_path] = _prefab;
		}

		public static Object Load(string _path) {
			return Load(_path, typeof(Object));
		}

		public static Object Load(string _path, Type _type) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", _path);
			foreach (string extension in new[] { ".csv", ".txt" }) {
				if (File.Exists(file + extension)) {
					return new TextAsset { name = Path.GetFileName(_path), text = File.ReadAllText(file + extension) };
				}
			}
			if (File.Exists(file + ".wav")) {
				return new AudioClip { name = Path.GetFileName(_path) };
			}
			Object prefab;
			return s_prefabs.TryGetValue(_path, out prefab) ? prefab : null;
		}
	}

	public static class Debug {

		public static void Log(object _message) {
			Console.WriteLine(_message);
		}

		public static void LogError(object _message) {
			Console.Error.WriteLine(_message);
		}
	}

	public class AudioSource : Behaviour {

		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;

		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = clip != null;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class Animator : Behaviour {

		private Dictionary<string, bool> m_bools;

		public bool applyRootMotion;

		public void SetBool(string _name, bool _value) {
			m_bools = m_bools ?? new Dictionary<string, bool>();
			m_bools[_name] = _value;
		}

		// No state machine consumes a trigger, so it stays set.
		public void SetTrigger(string _name) {
			SetBool(_name, true);
		}

		public bool GetBool(string _name) {
			return m_bools != null && m_bools.ContainsKey(_name) && m_bools[_name];
		}
	}

	public class SpriteRenderer : Behaviour {

		public Color color = Color.white;
	}

	public class Material : Object {

		public Color color = Color.white;
	}

	public class MeshRenderer : Behaviour {

		private Material m_material;

		public Material material {
			get { return m_material = m_material ?? new Material(); }
		}
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public class Canvas : Behaviour {

		public RenderMode renderMode;
	}
}
