// Stand-in for Unity's runtime services: Time, Screen, Input and Touch, Application, Debug, PlayerPrefs
// and Resources, with the host members named in the README (Input.SetTouches, Input.PressKey,
// Screen.SetResolution, Resources.Add, the PLAYERPREFS_FILE setting).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		public static float deltaTime
		{
			// A fixed step scaled by timeScale; with the defaults that is 0.02 × 1 = 0.02 s every
			// frame. Unity measures the real time between frames.
			get { return fixedDeltaTime * timeScale; }
		}

		public static float time
		{
			get { return (float)now; }
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			// The fullscreen argument is ignored.
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public static class Input
	{
		static Touch[] current = new Touch[0];
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static void SetTouches(params Touch[] touches)
		{
			current = (Touch[])touches.Clone();
		}

		public static void PressKey(KeyCode key)
		{
			pressed.Add(key);
		}

		public static int touchCount
		{
			get { return current.Length; }
		}

		public static Touch[] touches
		{
			get { return (Touch[])current.Clone(); }
		}

		public static Touch GetTouch(int index)
		{
			return current[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		internal static void Reset()
		{
			current = new Touch[0];
			pressed.Clear();
			down.Clear();
		}
	}

	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		IPhonePlayer = 8,
		Android = 11
	}

	public static class Application
	{
		public static RuntimePlatform platform
		{
			// Always Android here, whatever machine runs the code.
			get { return RuntimePlatform.Android; }
		}

		public static void Quit()
		{
			Engine.Quit();
		}

		public static void OpenURL(string url)
		{
			// Only prints the URL; nothing is opened.
			Console.WriteLine("OpenURL: " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}
	}

	/// <summary>
	/// Kept in memory; with PLAYERPREFS_FILE set, read from that file at first use and written to it
	/// on every change, one "key, type, value" line per entry.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
					if (!string.IsNullOrEmpty(file) && File.Exists(file))
					{
						foreach (string line in File.ReadAllLines(file))
						{
							string[] parts = line.Split('\t');
							if (parts.Length != 3)
								continue;
							if (parts[1] == "int")
								values[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
							else if (parts[1] == "float")
								values[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
							else
								values[parts[0]] = Uri.UnescapeDataString(parts[2]);
						}
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
		public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : string.Empty; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
				Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			Save();
		}

		public static void Save()
		{
			string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
			if (string.IsNullOrEmpty(file))
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> entry in Values)
			{
				if (entry.Value is int i)
					lines.Add(entry.Key + "\tint\t" + i.ToString(CultureInfo.InvariantCulture));
				else if (entry.Value is float f)
					lines.Add(entry.Key + "\tfloat\t" + f.ToString("R", CultureInfo.InvariantCulture));
				else
					lines.Add(entry.Key + "\tstring\t" + Uri.EscapeDataString((string)entry.Value));
			}
			File.WriteAllLines(file, lines);
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>
		/// Host member: registers an asset; a GameObject becomes a prefab, out of the scene.
		/// </summary>
		public static void Add(string path, Object asset)
		{
			if (asset is GameObject go)
				Engine.MakePrefab(go);
			assets[path] = asset;
		}

		public static Object Load(string path)
		{
			return Load<Object>(path);
		}

		public static T Load<T>(string path) where T : Object
		{
			if (assets.TryGetValue(path, out Object asset))
				return asset as T;
			if (!File.Exists(Path.Combine("Assets", "Resources", path + ".png")))
				return null;
			string name = Path.GetFileName(path);
			// A PNG found on disk yields a new empty Sprite or Texture2D on every call. Any other
			// T gets a Texture2D cast with as, so for such a T the result is null. Unity returns
			// the loaded asset itself.
			if (typeof(T) == typeof(Sprite))
				return new Sprite { name = name } as T;
			return new Texture2D { name = name } as T;
		}
	}
}
