// Stand-in for the Unity engine's services (UnityEngine namespace): Input as a touch screen gives it, Time,
// Screen, Application, PlayerPrefs and GUI, with only the members that the game's scripts call. The host sets
// what is pressed (Input.fingerOn, Input.finger, Input.backKey) and the screen's size.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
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
		/// <summary>Pixels, y from the bottom of the screen.</summary>
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		/// <summary>A finger is on the screen, or lifts on this frame (phase Ended).</summary>
		public static bool fingerOn;
		public static Touch finger;
		/// <summary>The back key, which Unity reports as Escape.</summary>
		public static bool backKey;

		public static int touchCount { get { return fingerOn ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			return finger;
		}

		public static bool GetMouseButton(int button)
		{
			return fingerOn && finger.phase != TouchPhase.Ended;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return fingerOn && finger.phase == TouchPhase.Ended;
		}

		public static bool GetKey(KeyCode key)
		{
			return backKey && key == KeyCode.Escape;
		}
	}

	public static class Time
	{
		/// <summary>Fixed: every frame is a sixtieth of a second.</summary>
		public static float deltaTime { get { return 1f / 60; } }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public enum SystemLanguage
	{
		English,
		Japanese
	}

	public static class Application
	{
		/// <summary>Japanese when the LANG variable starts with "ja", else English.</summary>
		public static SystemLanguage systemLanguage =
			(Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;

		/// <summary>The scene is loaded at the end of the frame.</summary>
		public static void LoadLevel(int index)
		{
			Engine.pendingLevel = index;
		}
	}

	/// <summary>
	/// Kept in a text file, key=value a line: playerprefs.txt in the working folder, or the path that the
	/// PLAYERPREFS variable names. Read at the first use of that path, written by Save.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;
		static string loadedPath;

		static Dictionary<string, int> Values
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
				if (values == null || loadedPath != path)
				{
					loadedPath = path;
					values = new Dictionary<string, int>();
					if (File.Exists(path))
					{
						foreach (var line in File.ReadAllLines(path))
						{
							int equals = line.IndexOf('=');
							if (equals > 0) values[line.Substring(0, equals)] = int.Parse(line.Substring(equals + 1));
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void Save()
		{
			var lines = Values.Select(kv => kv.Key + "=" + kv.Value).ToArray();
			File.WriteAllLines(loadedPath, lines);
		}
	}

	public static class GUI
	{
		public static GUISkin skin;

		/// <summary>True while the finger is held inside the rect (GUI pixels, y from the top).</summary>
		public static bool RepeatButton(Rect position, string text)
		{
			return Input.GetMouseButton(0) && position.Contains(new Vector2(Input.finger.position.x, Screen.height - Input.finger.position.y));
		}
	}
}
