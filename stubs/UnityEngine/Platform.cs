// Stand-in for the Unity engine (UnityEngine.dll): time, screen, input, prefs, log, application and GUI, only what the game calls.
// Written for this project from the game's calls; nothing in it comes from Unity.
// What the host sets (input, operating system) and what a frame did (labels, URLs, quit) are public statics for the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen { get; private set; }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public enum OperatingSystemFamily
	{
		Other,
		MacOSX,
		Windows,
		Linux,
	}

	public static class SystemInfo
	{
		// 本机的系统，宿主可改
		public static OperatingSystemFamily operatingSystemFamily { get; set; } =
			RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? OperatingSystemFamily.Windows :
			RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? OperatingSystemFamily.MacOSX :
			RuntimeInformation.IsOSPlatform(OSPlatform.Linux) ? OperatingSystemFamily.Linux : OperatingSystemFamily.Other;
	}

	public enum KeyCode
	{
		A,
		D,
		W,
		Escape,
		F5,
		LeftArrow,
		RightArrow,
		UpArrow,
		LeftShift,
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		// 宿主为下一帧设定的输入，帧结束后清空
		public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> releasedKeys = new HashSet<KeyCode>();
		public static bool leftButtonReleased;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];

		public static int touchCount => touches.Length;

		public static bool GetKey(KeyCode key) => heldKeys.Contains(key);

		public static bool GetKeyUp(KeyCode key) => releasedKeys.Contains(key);

		/// <summary>
		/// Only the left button, 0, is ever reported here; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonUp(int button) => button == 0 && leftButtonReleased;

		internal static void Clear()
		{
			heldKeys.Clear();
			releasedKeys.Clear();
			leftButtonReleased = false;
			touches = new Touch[0];
		}
	}

	public static class PlayerPrefs
	{
		static string file = "playerprefs.json";
		static Dictionary<string, string> prefs;

		// 存档文件，换文件时重新读取
		public static string path
		{
			get { return file; }
			set
			{
				file = value;
				prefs = null;
			}
		}

		static Dictionary<string, string> Prefs => prefs ??= File.Exists(file)
			? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
			: new Dictionary<string, string>();

		public static bool HasKey(string key) => Prefs.ContainsKey(key);

		public static string GetString(string key) => Prefs.TryGetValue(key, out string value) ? value : "";

		/// <summary>
		/// Writes the whole file on every call, whereas Unity keeps changes in memory until Save or
		/// quit.
		/// </summary>
		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
			File.WriteAllText(file, JsonSerializer.Serialize(prefs));
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitRequested;

		/// <summary>
		/// Only sets a flag that the host loop checks, whereas Unity closes the player; OpenURL
		/// likewise just records the address.
		/// </summary>
		public static void Quit() => quitRequested = true;

		public static void OpenURL(string url) => openedURLs.Add(url);
	}

	public static class GUI
	{
		// 本帧画出的文字
		public static readonly List<(Rect position, string text)> drawn = new List<(Rect position, string text)>();

		/// <summary>
		/// Records the text and ignores the style, drawing nothing.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) => drawn.Add((position, text));
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class Texture2D : Object
	{
	}
}
