// Stand-in for Unity's static services (Application, Input, Screen, Time, PlayerPrefs, Debug, GUI) and enums.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum HorizontalWrapMode { Wrap, Overflow }
	public enum TextureFormat { RGB24 = 3 }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		/// <summary>
		/// This is always LinuxPlayer, whatever machine runs it, while Unity reports the platform
		/// it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		/// <summary>The scene loads at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		/// <summary>
		/// This only logs the address, while Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Touches come from those the driver queued for this frame; the mouse is the first touch.</summary>
	public static class Input
	{
		internal static Touch[] current = new Touch[0];
		private static Vector3 lastMouse;

		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static Touch GetTouch(int index) { return current[index]; }

		public static Vector3 mousePosition {
			get {
				if (current.Length > 0) {
					lastMouse = current[0].position;
				}
				return lastMouse;
			}
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 640 by 960, while Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
		public static int sleepTimeout { get; set; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float time { get; internal set; }
	}

	/// <summary>Kept in memory; read at first use from PlayerPrefs.txt in the working directory, written by Save.</summary>
	public static class PlayerPrefs
	{
		private const string FILE = "PlayerPrefs.txt";
		private static Dictionary<string, int> values;

		private static Dictionary<string, int> all {
			get {
				if (values == null) {
					values = new Dictionary<string, int>();
					if (File.Exists(FILE)) {
						foreach (string line in File.ReadAllLines(FILE)) {
							int split = line.LastIndexOf('=');
							if (split > 0) {
								values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
							}
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key) { return all.TryGetValue(key, out int value) ? value : 0; }
		public static void SetInt(string key, int value) { all[key] = value; }
		public static void DeleteAll() { all.Clear(); }

		public static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in all) {
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(FILE, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class GUIContent
	{
		public string text = string.Empty;
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
	}

	public class GUISkin
	{
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
	}

	/// <summary>Records the text of what each frame's OnGUI draws.</summary>
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();

		public static void Label(Rect position, GUIContent content) { Engine.guiTexts.Add(content.text); }

		/// <summary>
		/// This always returns false, so no click reaches the game, while Unity returns true in the
		/// frame a button is clicked.
		/// </summary>
		public static bool Button(Rect position, GUIContent content) {
			Engine.guiTexts.Add(content.text);
			return false;
		}
	}
}
