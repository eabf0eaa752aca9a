// Stand-in for the Unity engine API, written for this project: Time, Input, Screen, Application
// and Debug. Time is the frame loop's (EngineHost.Frame advances it); input is what the host
// presses; Debug writes to standard error so that standard output stays for the game's text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Time
	{
		internal static double timeD;
		internal static double unscaledD;
		internal static double realD;
		internal static double levelLoadD;
		static float scale = 1f;

		public static float time { get { return (float)timeD; } }
		public static float deltaTime { get { return EngineHost.FrameTime * scale; } }
		public static float unscaledTime { get { return (float)unscaledD; } }
		public static float unscaledDeltaTime { get { return EngineHost.FrameTime; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float realtimeSinceStartup { get { return (float)realD; } }
		public static float timeSinceLevelLoad { get { return (float)(timeD - levelLoadD); } }
		public static float fixedTime { get { return (float)timeD; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		public static int frameCount { get; private set; }

		public static float timeScale
		{
			get { return scale; }
			set { scale = Math.Max(0f, value); }
		}

		internal static void BeginFrame()
		{
			frameCount++;
			timeD += deltaTime;
			unscaledD += EngineHost.FrameTime;
			realD += EngineHost.FrameTime;
		}

		internal static void SceneLoaded()
		{
			levelLoadD = timeD;
		}

		internal static void Reset()
		{
			timeD = 0;
			unscaledD = 0;
			realD = 0;
			levelLoadD = 0;
			scale = 1f;
			frameCount = 0;
			fixedDeltaTime = 0.02f;
		}
	}

	public class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		static readonly HashSet<int> buttonsDown = new HashSet<int>();
		static readonly HashSet<int> buttonsHeld = new HashSet<int>();
		static readonly HashSet<int> buttonsUp = new HashSet<int>();
		static Vector3 mouse;

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool anyKey { get { return keysHeld.Count > 0 || keysDown.Count > 0 || buttonsHeld.Count > 0 || buttonsDown.Count > 0; } }
		public static bool anyKeyDown { get { return keysDown.Count > 0 || buttonsDown.Count > 0; } }
		public static int touchCount { get { return 0; } }
		public static bool touchSupported { get { return true; } }
		public static bool multiTouchEnabled { get; set; } = true;

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key) || keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
		public static bool GetMouseButton(int button) { return buttonsHeld.Contains(button) || buttonsDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return buttonsUp.Contains(button); }
		public static float GetAxis(string axisName) { return 0f; }
		public static float GetAxisRaw(string axisName) { return 0f; }
		public static bool GetButtonDown(string buttonName) { return false; }
		public static bool GetButton(string buttonName) { return false; }
		public static bool GetButtonUp(string buttonName) { return false; }

		// ---- Host setters (the stand-in's own) ----

		// The key is down for the next frame only.
		public static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
		}

		// Holds or releases a key (GetKey); releasing gives GetKeyUp for one frame.
		public static void SetKey(KeyCode key, bool held)
		{
			if (held)
			{
				if (keysHeld.Add(key))
				{
					keysDown.Add(key);
				}
			}
			else if (keysHeld.Remove(key))
			{
				keysUp.Add(key);
			}
		}

		// The button is down for the next frame only.
		public static void PressMouseButton(int button)
		{
			buttonsDown.Add(button);
		}

		public static void SetMouseButton(int button, bool held)
		{
			if (held)
			{
				if (buttonsHeld.Add(button))
				{
					buttonsDown.Add(button);
				}
			}
			else if (buttonsHeld.Remove(button))
			{
				buttonsUp.Add(button);
			}
		}

		public static void SetMousePosition(Vector3 position)
		{
			mouse = position;
		}

		internal static void EndFrame()
		{
			keysDown.Clear();
			keysUp.Clear();
			buttonsDown.Clear();
			buttonsUp.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			keysHeld.Clear();
			buttonsHeld.Clear();
			mouse = Vector3.zero;
		}
	}

	// The engine's key numbering.
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Clear = 12,
		Return = 13,
		Pause = 19,
		Escape = 27,
		Space = 32,
		Exclaim = 33,
		Quote = 39,
		Comma = 44,
		Minus = 45,
		Period = 46,
		Slash = 47,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		Colon = 58,
		Semicolon = 59,
		Equals = 61,
		Question = 63,
		LeftBracket = 91,
		Backslash = 92,
		RightBracket = 93,
		BackQuote = 96,
		A = 97,
		B = 98,
		C = 99,
		D = 100,
		E = 101,
		F = 102,
		G = 103,
		H = 104,
		I = 105,
		J = 106,
		K = 107,
		L = 108,
		M = 109,
		N = 110,
		O = 111,
		P = 112,
		Q = 113,
		R = 114,
		S = 115,
		T = 116,
		U = 117,
		V = 118,
		W = 119,
		X = 120,
		Y = 121,
		Z = 122,
		Delete = 127,
		Keypad0 = 256,
		Keypad1 = 257,
		Keypad2 = 258,
		Keypad3 = 259,
		Keypad4 = 260,
		Keypad5 = 261,
		Keypad6 = 262,
		Keypad7 = 263,
		Keypad8 = 264,
		Keypad9 = 265,
		KeypadEnter = 271,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Insert = 277,
		Home = 278,
		End = 279,
		PageUp = 280,
		PageDown = 281,
		F1 = 282,
		F2 = 283,
		F3 = 284,
		F4 = 285,
		F5 = 286,
		F6 = 287,
		F7 = 288,
		F8 = 289,
		F9 = 290,
		F10 = 291,
		F11 = 292,
		F12 = 293,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		RightAlt = 307,
		LeftAlt = 308,
		Menu = 319,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}

	public class Screen
	{
		public const int DefaultWidth = 1080;
		public const int DefaultHeight = 1920;
		static int w = DefaultWidth;
		static int h = DefaultHeight;

		public static int width { get { return w; } }
		public static int height { get { return h; } }
		public static float dpi { get { return 420f; } }
		public static bool fullScreen { get; set; } = true;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static Rect safeArea { get { return new Rect(0f, 0f, w, h); } }

		// The host sets the resolution the game sees.
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			w = width;
			h = height;
			fullScreen = fullscreen;
		}

		internal static void Reset()
		{
			w = DefaultWidth;
			h = DefaultHeight;
			fullScreen = true;
			orientation = ScreenOrientation.Portrait;
		}
	}

	public enum ScreenOrientation
	{
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4,
		AutoRotation = 5
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
		WebGLPlayer = 17
	}

	public enum SystemLanguage
	{
		Afrikaans = 0,
		Arabic = 1,
		Basque = 2,
		Belarusian = 3,
		Bulgarian = 4,
		Catalan = 5,
		Chinese = 6,
		Czech = 7,
		Danish = 8,
		Dutch = 9,
		English = 10,
		Estonian = 11,
		Faroese = 12,
		Finnish = 13,
		French = 14,
		German = 15,
		Greek = 16,
		Hebrew = 17,
		Icelandic = 19,
		Indonesian = 20,
		Italian = 21,
		Japanese = 22,
		Korean = 23,
		Latvian = 24,
		Lithuanian = 25,
		Norwegian = 26,
		Polish = 27,
		Portuguese = 28,
		Romanian = 29,
		Russian = 30,
		SerboCroatian = 31,
		Slovak = 32,
		Slovenian = 33,
		Spanish = 34,
		Swedish = 35,
		Thai = 36,
		Turkish = 37,
		Ukrainian = 38,
		Vietnamese = 39,
		ChineseSimplified = 40,
		ChineseTraditional = 41,
		Unknown = 42,
		Hungarian = 18
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public class Application
	{
		// Settable by the host; the defaults make the game act as on an Android phone.
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string version { get; set; } = "1.0";
		public static string identifier { get; set; } = "com.example.game";
		public static string productName { get; set; } = "Game";
		public static string companyName { get; set; } = "Company";
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }

		public static bool isEditor
		{
			get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.LinuxEditor; }
		}

		public static bool isMobilePlatform
		{
			get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; }
		}

		public static bool isPlaying { get { return true; } }
		public static bool isFocused { get { return true; } }

		public static string persistentDataPath { get { return PlayerPrefs.Folder; } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string streamingAssetsPath { get { return System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string temporaryCachePath { get { return System.IO.Path.GetTempPath(); } }

		public static void OpenURL(string url)
		{
			Console.Out.WriteLine("OpenURL: " + url);
			EngineHost.OpenedUrls.Add(url);
		}

		public static void Quit()
		{
			Console.Out.WriteLine("Application.Quit");
			EngineHost.RequestQuit();
		}

		public static void Quit(int exitCode)
		{
			Quit();
		}

		internal static void Reset()
		{
			platform = RuntimePlatform.Android;
			systemLanguage = SystemLanguage.English;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			targetFrameRate = -1;
		}
	}

	public class Debug
	{
		// Suppresses all Debug output.
		public static bool Quiet;

		public static bool isDebugBuild { get { return true; } }

		static void Write(string prefix, object message)
		{
			if (Quiet)
			{
				return;
			}
			Console.Error.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
		}

		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
		public static void LogFormat(Object context, string format, params object[] args) { Write("", string.Format(format, args)); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogWarningFormat(string format, params object[] args) { Write("Warning: ", string.Format(format, args)); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args)); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
		public static void LogException(Exception exception, Object context) { Write("Exception: ", exception); }

		public static void Assert(bool condition)
		{
			if (!condition)
			{
				Write("Assertion failed", "");
			}
		}

		public static void Assert(bool condition, object message)
		{
			if (!condition)
			{
				Write("Assertion failed: ", message);
			}
		}

		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void Break() { }
	}
}
