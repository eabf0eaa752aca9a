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
		internal static double realD;

		public static float time { get { return (float)timeD; } }
		/// <summary>
		/// Both deltaTime and unscaledDeltaTime return the host's frame length, unlike Unity, where
		/// deltaTime is scaled by Time.timeScale.
		/// </summary>
		public static float deltaTime { get { return EngineHost.FrameTime; } }
		public static float unscaledDeltaTime { get { return EngineHost.FrameTime; } }
		public static float realtimeSinceStartup { get { return (float)realD; } }
		public static int frameCount { get; private set; }

		internal static void BeginFrame()
		{
			frameCount++;
			timeD += deltaTime;
			realD += EngineHost.FrameTime;
		}

		internal static void Reset()
		{
			timeD = 0;
			realD = 0;
			frameCount = 0;
		}
	}

	public class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<int> buttonsDown = new HashSet<int>();
		static readonly HashSet<int> buttonsHeld = new HashSet<int>();
		static Vector3 mouse;

		public static Vector3 mousePosition { get { return mouse; } }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }

		// ---- Host setters (the stand-in's own) ----

		// The key is down for the next frame only.
		public static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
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
			else
			{
				buttonsHeld.Remove(button);
			}
		}

		public static void SetMousePosition(Vector3 position)
		{
			mouse = position;
		}

		internal static void EndFrame()
		{
			keysDown.Clear();
			buttonsDown.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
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

		// The host sets the resolution the game sees.
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			// The fullscreen flag is ignored, and the new size is seen at once, unlike Unity,
			// where the switch happens when the current frame ends.
			w = width;
			h = height;
		}

		internal static void Reset()
		{
			w = DefaultWidth;
			h = DefaultHeight;
		}
	}

	public enum RuntimePlatform
	{
		Android = 11
	}

	public enum SystemLanguage
	{
		Arabic = 1,
		Chinese = 6,
		Dutch = 9,
		English = 10,
		French = 14,
		German = 15,
		Italian = 21,
		Japanese = 22,
		Korean = 23,
		Portuguese = 28,
		Russian = 30,
		Spanish = 34,
		Turkish = 37,
		ChineseSimplified = 40,
		ChineseTraditional = 41
	}

	public class Application
	{
		// The game acts as on an Android phone.
		public static RuntimePlatform platform { get; } = RuntimePlatform.Android;
		/// <summary>
		/// The language is fixed to English here, unlike Unity, which reports the device's
		/// language.
		/// </summary>
		public static SystemLanguage systemLanguage { get; } = SystemLanguage.English;

		public static void OpenURL(string url)
		{
			// Nothing is opened in this stub: the URL is printed to standard output and added to
			// EngineHost.OpenedUrls, where tests read it.
			Console.Out.WriteLine("OpenURL: " + url);
			EngineHost.OpenedUrls.Add(url);
		}

		public static void Quit()
		{
			Console.Out.WriteLine("Application.Quit");
			EngineHost.RequestQuit();
		}
	}

	public class Debug
	{
		// Suppresses all Debug output.
		public static bool Quiet;

		static void Write(string prefix, object message)
		{
			if (Quiet)
			{
				return;
			}
			Console.Error.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
		}

		public static void Log(object message) { Write("", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		/// <summary>
		/// The context object is ignored here, unlike Unity, which uses it to point at the object
		/// the message concerns.
		/// </summary>
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
	}
}
