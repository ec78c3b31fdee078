// Stand-in for the Unity engine: Time, Screen, Application, Input, Debug, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer, IPhonePlayer, Android }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { Escape, Menu }

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; }
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool isEditor { get { return false; } }
		public static void Quit() { Host.QuitRequested = true; }
		/// <summary>
		/// Only logs the address, while Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		/// <summary>Builds the scene registered under that name with the host.</summary>
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			// The level is built at once and a finished operation is returned, while Unity loads
			// it over later frames.
			Host.LoadLevel(levelName);
			return new AsyncOperation { isDone = true };
		}
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>The host sets what the player does each frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool multiTouchEnabled;
		public static bool MouseButton;
		public static Touch[] touches = new Touch[0];
		static readonly HashSet<KeyCode> Pressed = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButton(int button) { return button == 0 && MouseButton; }
		public static bool GetKeyDown(KeyCode key) { return Pressed.Contains(key); }
		public static void PressKey(KeyCode key) { Pressed.Add(key); }

		internal static void EndFrame() { Pressed.Clear(); }

		internal static void Clear()
		{
			mousePosition = Vector3.zero; MouseButton = false; touches = new Touch[0]; Pressed.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Log(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Host.Log("Warning: " + message); }
		public static void LogError(object message) { Host.Log("Error: " + message); }
		public static void Break() { }
	}

	/// <summary>Ints in memory, and in a file of key=value lines when the host names one.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> Values = new Dictionary<string, int>();
		static string _file;

		public static void Use(string file)
		{
			Values.Clear();
			_file = file;
			if (file == null || !File.Exists(file)) return;
			foreach (var line in File.ReadAllLines(file).Where(l => l.Contains('=')))
				Values[line.Substring(0, line.LastIndexOf('='))] = int.Parse(line.Substring(line.LastIndexOf('=') + 1));
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }

		public static void Save()
		{
			if (_file != null) File.WriteAllLines(_file, Values.Select(p => p.Key + "=" + p.Value));
		}
	}
}
