// Stand-in for Unity's UnityEngine.Time, Debug, Application, Input, KeyCode, Screen and LayerMask (the host engine is not rebuilt here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		public static float deltaTime { get; internal set; }
		public static float time => (float)now;
		/// <summary>
		/// Follows the simulated clock that RunFrame advances, the same as time, unlike Unity,
		/// where it counts real seconds since startup.
		/// </summary>
		public static float realtimeSinceStartup => (float)now;
		public static int frameCount { get; internal set; }
	}

	public static class Debug
	{
		static void Write(string kind, object message) => Console.Error.WriteLine(kind + (message ?? "Null").ToString().Replace("\n", " "));
		public static void Log(object message) => Write("", message);
		public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
		public static void LogWarning(object message) => Write("Warning: ", message);
		public static void LogWarningFormat(string format, params object[] args) => Write("Warning: ", string.Format(format, args));
		public static void LogError(object message) => Write("Error: ", message);
		public static void LogErrorFormat(string format, params object[] args) => Write("Error: ", string.Format(format, args));
		public static void LogException(Exception exception) => Write("Exception: ", exception.GetType().Name + ": " + exception.Message + " " + exception.StackTrace?.Split('\n')[0].Trim());
	}

	public static class Application
	{
		public static bool isEditor => false;
		public static bool isPlaying => true;
	}

	public static class Input
	{
		internal static readonly KeySet<KeyCode> keys = new KeySet<KeyCode>();
		internal static readonly KeySet<string> buttons = new KeySet<string>();
		internal class KeySet<T> { internal readonly HashSet<T> held = new HashSet<T>(), down = new HashSet<T>(), up = new HashSet<T>(); }
		internal static void Set<T>(KeySet<T> s, T item, bool down) { if (down ? s.held.Add(item) : s.held.Remove(item)) (down ? s.down : s.up).Add(item); }
		internal static void EndFrame() { keys.down.Clear(); keys.up.Clear(); buttons.down.Clear(); buttons.up.Clear(); }
		internal static void Clear() { EndFrame(); keys.held.Clear(); buttons.held.Clear(); }

		public static bool GetKey(KeyCode key) => keys.held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keys.down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => keys.up.Contains(key);
		/// <summary>
		/// A button name that is not set up reads as not held here, whereas Unity throws an
		/// ArgumentException for it.
		/// </summary>
		public static bool GetButton(string buttonName) => buttons.held.Contains(buttonName);
		public static bool GetButtonDown(string buttonName) => buttons.down.Contains(buttonName);
		public static bool GetButtonUp(string buttonName) => buttons.up.Contains(buttonName);
	}

	public enum KeyCode
	{
		None = 0, Return = 13, Escape = 27, Space = 32
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "", "", "", "", "UI", "", "", "Hidden", "Character", "Equipment" };
		public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName);
	}
}
