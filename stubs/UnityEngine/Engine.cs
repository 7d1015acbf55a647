// Stand-in for Unity (UnityEngine): Debug, Application, Screen, Time, Input and the small enums.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// Goes to standard output here rather than to Unity's console and log.
		/// </summary>
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; }
		public static void Quit() { Host.Quit(); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480 pixels here; Unity reports the actual window or display size.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public static class Time
	{
		internal static double sTime, sReal;
		static float sScale = 1f;
		public static float timeScale { get { return sScale; } set { sScale = value; } }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get { return (float)sTime; } }
		public static float realtimeSinceStartup { get { return (float)sReal; } }
		public static int frameCount { get; private set; }

		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			deltaTime = step * sScale;
			sTime += deltaTime;
			sReal += step;
		}

		internal static void Reset()
		{
			sTime = sReal = 0;
			sScale = 1f;
			deltaTime = unscaledDeltaTime = 0;
			frameCount = 0;
		}
	}

	// Fed by the host (Host.SetMouse, SetMouseButton, PressKey); edges last one frame.
	public static class Input
	{
		internal static Vector3 sMouse;
		internal static bool sButton, sDown, sUp;
		internal static HashSet<KeyCode> sKeys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return sMouse; } }
		/// <summary>
		/// Only button 0 is ever held here; Unity also reports the right (1) and middle (2)
		/// buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && sButton; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && sDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && sUp; }
		public static bool GetKeyDown(KeyCode key) { return sKeys.Contains(key); }

		internal static void EndFrame() { sDown = sUp = false; sKeys.Clear(); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { Escape = 27 }
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum TransparencySortMode { Default, Perspective, Orthographic }
}
