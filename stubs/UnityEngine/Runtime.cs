// Stand-in for the Unity engine: time, screen, levels, saved preferences, logging and resources.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
		/// <summary>The length of one frame step before timeScale.</summary>
		public static float fixedDeltaTime = 1 / 60f;
	}

	public static class Screen
	{
		public static int width = 480;
		public static int height = 800;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string loadedLevelName = "";
		internal static string requestedLevel;
		/// <summary>For the host: whether Quit was called.</summary>
		public static bool quitCalled;

		/// <summary>The level loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { requestedLevel = name; }
		public static void Quit() { quitCalled = true; }
	}

	/// <summary>Kept in memory for the program run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int value; return ints.TryGetValue(key, out value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Debug
	{
		/// <summary>The game's log is not shown.</summary>
		public static void Log(object message) {}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Font> loaded = new Dictionary<string, Font>();

		/// <summary>The game loads only fonts; each is a blank placeholder named by its path.</summary>
		public static Object Load(string path)
		{
			Font font;
			if (!loaded.TryGetValue(path, out font)) loaded[path] = font = new Font { name = path };
			return font;
		}
	}
}
