// Stand-in for the Unity engine (UnityEngine), which can't run here: its global services. The
// host sets the input, the screen and the data path; saved preferences stay in memory; what would
// be drawn is recorded.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Plain static fields that the host sets and scripts read. Input.keysDown and mouseButtonsDown
	/// last one frame, because Engine.Frame empties them, while keysHeld stays until the host
	/// changes it.
	/// </summary>
	public static class Time
	{
		public static float time, deltaTime, timeScale = 1, fixedDeltaTime = 0.02f;
	}

	public static class Input
	{
		public static readonly HashSet<string> keysDown = new HashSet<string>(), keysHeld = new HashSet<string>();
		public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
		public static Vector3 mousePosition;

		public static bool GetKeyDown(string name) => keysDown.Contains(name);

		public static bool GetKey(string name) => keysHeld.Contains(name) || keysDown.Contains(name);

		public static bool GetMouseButtonDown(int button) => mouseButtonsDown.Contains(button);
	}

	public static class Application
	{
		public static bool isPlaying = true;
		public static int loadedLevel;
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "persistentData");

		public static void Quit() => isPlaying = false;

		/// <summary>
		/// Only the index changes and the current objects stay, unlike Unity, which unloads the
		/// scene and loads the level.
		/// </summary>
		public static void LoadLevel(int index) => loadedLevel = index;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;

		public static void SetInt(string key, int value) => ints[key] = value;

		public static void DeleteAll() => ints.Clear();
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool lockCursor;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class Resources
	{
		/// <summary>A blank asset, outside the scene, for each Resources/NAME.prefab in the output folder.</summary>
		public static Object Load(string path) =>
			File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab")) ? new GameObject(path, false) : null;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class GUI
	{
		public static Color color = new Color(1, 1, 1, 1);
		public static int depth;
		public static readonly List<(Rect rect, Texture image, Color color)> drawn = new List<(Rect, Texture, Color)>();

		public static void DrawTexture(Rect position, Texture image) => drawn.Add((position, image, color));
	}

	public static class Gizmos
	{
		public static Color color = new Color(1, 1, 1, 1);
		public static readonly List<(Vector3 from, Vector3 direction, Color color)> drawn = new List<(Vector3, Vector3, Color)>();

		public static void DrawRay(Vector3 from, Vector3 direction) => drawn.Add((from, direction, color));
	}
}
