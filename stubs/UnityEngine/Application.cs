// Stand-in for the Unity engine: Application, Screen, SystemInfo, Debug, Time, Shader, iPhoneKeyboard and Input.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int targetFrameRate = -1;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// This stub always reports Android and never the editor, whatever machine runs it; Unity
		/// reports the actual player.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }

		internal static void Reset()
		{
			systemLanguage = SystemLanguage.English;
			targetFrameRate = -1;
			loadedLevel = 0;
			loadedLevelName = "";
		}

		/// <summary>
		/// This only writes a line: no browser opens, and Quit closes nothing, unlike in Unity.
		/// </summary>
		public static void OpenURL(string url) { PlayerLoop.Write("OpenURL " + url); }
		public static void Quit() { PlayerLoop.Write("Application.Quit"); }

		/// The scene loads at the end of the current frame (at once outside a frame).
		public static void LoadLevel(string name) { PlayerLoop.LoadLevel(name, null); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			PlayerLoop.LoadLevel(name, op);
			return op;
		}
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
		public static float dpi = 240f;
		public static int sleepTimeout = -2;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown;
	}

	public static class SystemInfo
	{
		public const string DefaultDeviceModel = "Generic Android phone";
		public static string deviceModel = DefaultDeviceModel;
		public static string deviceUniqueIdentifier = "0123456789abcdef";
		public static string deviceName = "<unknown>";
		public static int graphicsDeviceID = 0;
		public static int graphicsMemorySize = 256;
		public static int graphicsPixelFillrate = 1000;
		public static string processorType = "ARMv7 VFPv3 NEON";
	}

	public static class Shader
	{
		public static int globalMaximumLOD = int.MaxValue;
	}

	public static class iPhoneKeyboard
	{
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown;
	}

	public static class Debug
	{
		public static void Log(object message) { PlayerLoop.Write(message?.ToString() ?? "Null"); }
		/// <summary>
		/// A warning goes out as a plain log line, without the warning level Unity gives it.
		/// </summary>
		public static void LogWarning(object message) { Log(message); }
	}

	/// Frame time: every frame is PlayerLoop.Step seconds; scaled time advances by Step * timeScale.
	public static class Time
	{
		public static float time { get { return (float)PlayerLoop.time; } }
		public static float deltaTime { get { return PlayerLoop.Step * PlayerLoop.timeScale; } }
		public static float unscaledDeltaTime { get { return PlayerLoop.Step; } }
		/// <summary>
		/// The setter ignores its value, so the physics step stays one frame step; in Unity,
		/// setting it changes the fixed timestep.
		/// </summary>
		public static float fixedDeltaTime { get { return PlayerLoop.Step; } set { } }
		public static float realtimeSinceStartup { get { return (float)PlayerLoop.realtime; } }
		public static int frameCount { get { return PlayerLoop.frameCount; } }
		public static float timeScale { get { return PlayerLoop.timeScale; } set { PlayerLoop.timeScale = Math.Max(0f, value); } }
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// Input as the host set it: keys by name (KeyCodes map to Unity's key names), touches, tilt and orientation.
	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly HashSet<string> pendingDown = new HashSet<string>(), pendingUp = new HashSet<string>();

		internal static void Clear()
		{
			held.Clear(); down.Clear(); up.Clear(); pendingDown.Clear(); pendingUp.Clear();
		}

		internal static void Press(string name, bool pressed)
		{
			name = name.ToLowerInvariant();
			if (pressed) {
				held.Add(name);
				pendingDown.Add(name);
			} else {
				held.Remove(name);
				pendingUp.Add(name);
			}
		}

		internal static void NextFrame()
		{
			down.Clear(); up.Clear();
			down.UnionWith(pendingDown); up.UnionWith(pendingUp);
			pendingDown.Clear(); pendingUp.Clear();
		}

		internal static string NameOf(KeyCode key)
		{
			switch (key) {
				case KeyCode.UpArrow: return "up";
				case KeyCode.DownArrow: return "down";
				case KeyCode.LeftArrow: return "left";
				case KeyCode.RightArrow: return "right";
			}
			if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9)
				return ((int)(key - KeyCode.Alpha0)).ToString();
			if (key >= KeyCode.JoystickButton0 && key <= KeyCode.JoystickButton19)
				return "joystick button " + (int)(key - KeyCode.JoystickButton0);
			return key.ToString().ToLowerInvariant();
		}

		public static bool GetKey(KeyCode key) { return held.Contains(NameOf(key)); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(NameOf(key)); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(NameOf(key)); }
		/// <summary>
		/// An unknown key name gives false here, where Unity throws an ArgumentException.
		/// </summary>
		public static bool GetKey(string name) { return held.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyDown(string name) { return down.Contains(name.ToLowerInvariant()); }

		public static Touch[] touches { get { return (Touch[])(PlayerLoop.Touches ?? new Touch[0]).Clone(); } }
		public static int touchCount { get { return PlayerLoop.Touches?.Length ?? 0; } }
		public static Vector3 acceleration { get { return PlayerLoop.Acceleration; } }
		public static DeviceOrientation deviceOrientation { get { return PlayerLoop.Orientation; } }
	}
}
