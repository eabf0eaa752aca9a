// The host: does the engine's part for the game. It starts the engine stand-in with the game's
// scene, runs the frame loop and turns commands into the input a player would give. Program and
// the tests drive the game through it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
	public class GameHost
	{
		public const string Commands = "press NAME | hold NAME | release NAME | drag NAME X Y | key KEY | wait SECONDS | pause | resume | show | quit";

		private readonly HashSet<GameObject> dragging = new HashSet<GameObject>();
		private int errorsSeen;

		/// <summary>
		/// True once the game has quit (the quit command, or Application.Quit from the game).
		/// </summary>
		public bool HasQuit { get; private set; }

		/// <summary>
		/// Exceptions thrown by game code since Start (also written to standard error).
		/// </summary>
		public IReadOnlyList<Exception> Errors
		{
			get { return EngineHost.Errors; }
		}

		/// <summary>
		/// The running game's GameController (a new one after each scene load).
		/// </summary>
		public GameController Game
		{
			get { return UnityEngine.Object.FindObjectOfType<GameController>(); }
		}

		public string SceneName
		{
			get { return SceneManager.GetActiveScene().name; }
		}

		/// <summary>
		/// A fresh start of the app: the engine is reset, PlayerPrefs read from prefsFolder (null:
		/// $PLAYERPREFS_DIR, else the current folder), the screen set, the scene "Zombies" loaded
		/// and run for a few frames so that the saved game is in.
		/// </summary>
		public void Start(string prefsFolder = null, int width = Screen.DefaultWidth, int height = Screen.DefaultHeight)
		{
			EngineHost.Reset();
			ResetPlugins();
			HasQuit = false;
			errorsSeen = 0;
			dragging.Clear();
			PlayerPrefs.Folder = prefsFolder;
			Screen.SetResolution(width, height, true);
			ZombiesScene.Register();
			SceneManager.LoadScene("Zombies");
			Frames(3);
		}

		/// <summary>
		/// Runs one command line, then one frame (wait runs its seconds), and returns what was
		/// printed meanwhile. Errors are short lines; nothing throws.
		/// </summary>
		public string Execute(string commandLine)
		{
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				Run(commandLine == null ? string.Empty : commandLine.Trim(), output);
			}
			catch (Exception e)
			{
				output.WriteLine("error: " + e.Message);
			}
			finally
			{
				Console.SetOut(console);
				ReportErrors();
			}
			return output.ToString();
		}

		/// <summary>
		/// An object by name or path ("ResetPopup/Accept"); a copy's "(Clone)" may be left out.
		/// Active objects come first, the newest of them; null when there is none.
		/// </summary>
		public GameObject Find(string nameOrPath)
		{
			GameObject found = FindObject(nameOrPath, true);
			return found != null ? found : FindObject(nameOrPath, false);
		}

		public T Find<T>(string nameOrPath) where T : Component
		{
			GameObject go = Find(nameOrPath);
			return go == null ? null : go.GetComponent<T>();
		}

		/// <summary>
		/// Runs frames without a command (the tests' own clock).
		/// </summary>
		public void Frames(int count)
		{
			for (int i = 0; i < count && !HasQuit; i++)
			{
				EngineHost.Frame();
				CheckQuit();
			}
			ReportErrors();
		}

		public void Wait(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / (double)EngineHost.FrameTime - 1e-6);
			Frames(frames);
		}

		/// <summary>
		/// Ends the game as closing the app does: OnApplicationQuit, once.
		/// </summary>
		public void Quit()
		{
			if (!HasQuit)
			{
				EngineHost.Quit();
				HasQuit = true;
			}
			ReportErrors();
		}

		/// <summary>
		/// Every active, visible Text: its path and text, one a line.
		/// </summary>
		public string Show()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject root in Roots())
			{
				ShowTexts(root.transform, sb);
			}
			return sb.ToString();
		}

		// ---- Commands ----

		private void Run(string line, StringWriter output)
		{
			if (line.Length == 0 || line.StartsWith("#"))
			{
				return;
			}
			if (HasQuit)
			{
				output.WriteLine("error: the game has quit");
				return;
			}
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			string command = words[0].ToLowerInvariant();
			string rest = line.Substring(words[0].Length).Trim();
			switch (command)
			{
				case "press":
				case "hold":
				case "release":
					{
						GameObject go = Target(rest, output);
						if (go == null)
						{
							return;
						}
						if (command == "press")
						{
							int away = TimesAppWasLeft();
							bool taken = EngineHost.Click(go);
							BackFromAway(away);
							if (!taken)
							{
								output.WriteLine("error: " + rest + " can't be pressed" + (go.GetComponent<Selectable>() != null ? " (not interactable)" : " (no button)"));
							}
						}
						else if (command == "hold")
						{
							Input.SetMouseButton(0, true);
							EngineHost.PointerDown(go, ScreenPoint(go));
						}
						else
						{
							Input.SetMouseButton(0, false);
							if (dragging.Remove(go))
							{
								EngineHost.EndDrag(go, Input.mousePosition);
							}
							EngineHost.PointerUp(go, Input.mousePosition);
						}
						Step();
						return;
					}
				case "drag":
					{
						float x, y;
						if (words.Length < 4 || !float.TryParse(words[words.Length - 2], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
							|| !float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
						{
							output.WriteLine("error: usage: drag NAME X Y");
							return;
						}
						string name = string.Join(" ", words, 1, words.Length - 3);
						GameObject go = Target(name, output);
						if (go == null)
						{
							return;
						}
						Vector2 to = new Vector2(x, y);
						Input.SetMousePosition(new Vector3(x, y, 0f));
						if (dragging.Add(go))
						{
							EngineHost.BeginDrag(go, to);
						}
						EngineHost.Drag(go, to);
						Step();
						return;
					}
				case "key":
					{
						KeyCode key;
						if (!Enum.TryParse(rest, true, out key))
						{
							output.WriteLine("error: unknown key '" + rest + "'");
							return;
						}
						Input.PressKey(key);
						Step();
						return;
					}
				case "wait":
					{
						float seconds;
						if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0f)
						{
							output.WriteLine("error: usage: wait SECONDS");
							return;
						}
						Wait(seconds);
						return;
					}
				case "pause":
				case "resume":
					EngineHost.Pause(command == "pause");
					Step();
					return;
				case "show":
					output.Write(Show());
					Step();
					return;
				case "quit":
					Quit();
					return;
				default:
					output.WriteLine("error: unknown command '" + words[0] + "' (" + Commands + ")");
					return;
			}
		}

		private GameObject Target(string name, StringWriter output)
		{
			if (name.Length == 0)
			{
				output.WriteLine("error: a NAME is needed");
				return null;
			}
			GameObject go = Find(name);
			if (go == null)
			{
				output.WriteLine("error: nothing named '" + name + "'");
				return null;
			}
			if (!go.activeInHierarchy || ScaledToNothing(go.transform))
			{
				output.WriteLine("error: " + name + " is not showing");
				return null;
			}
			return go;
		}

		// A pop-up on its way out stays active, scaled to nothing: there is no button to hit, as show
		// hides it.
		private static bool ScaledToNothing(Transform t)
		{
			for (; t != null; t = t.parent)
			{
				if (t.localScale.x == 0f || t.localScale.y == 0f)
				{
					return true;
				}
			}
			return false;
		}

		private void Step()
		{
			Frames(1);
		}

		private void CheckQuit()
		{
			// Application.Quit ends the game as closing it does, with OnApplicationQuit.
			if (EngineHost.Quitting && !HasQuit)
			{
				Quit();
			}
		}

		// Where the pointer goes down on an object: on a UI object its world position (the overlay
		// canvas has one unit a pixel); on anything else where the mouse already is.
		private static Vector2 ScreenPoint(GameObject go)
		{
			if (go.transform is RectTransform)
			{
				Input.SetMousePosition(go.transform.position);
			}
			Vector3 p = Input.mousePosition;
			return new Vector2(p.x, p.y);
		}

		private void ReportErrors()
		{
			// With Debug quiet the engine prints nothing, so the host shows what game code threw.
			for (; errorsSeen < EngineHost.Errors.Count; errorsSeen++)
			{
				if (Debug.Quiet)
				{
					Console.Error.WriteLine("Exception: " + EngineHost.Errors[errorsSeen]);
				}
			}
		}

		// On a phone a full-screen ad, a presentation or the store's purchase sheet sends the game
		// to the background and back; the stand-ins answer at once, so the host delivers the
		// pause and the return after a press that opened one.
		private static int TimesAppWasLeft()
		{
			return Advertisement.ShowCount + UM_InAppPurchaseManager.Client.PurchaseRequests.Count + AppOnboard.Instance.PresentationsShown.Count;
		}

		private static void BackFromAway(int before)
		{
			if (TimesAppWasLeft() != before)
			{
				EngineHost.Pause(true);
				EngineHost.Pause(false);
			}
		}

		private static void ResetPlugins()
		{
			Facebook.Unity.FB.ResetForTest();
			UM_InAppPurchaseManager.ResetForTest();
			Advertisement.ResetForTest();
			// A new start of the app: the notification manager's statics start over too.
			foreach (string field in new[] { "localNotificationServices", "IsInitialising", "<HasInitialised>k__BackingField" })
			{
				System.Reflection.FieldInfo f = typeof(LocalNotifications.LocalNotificationManager).GetField(field, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
				if (f != null)
				{
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				}
			}
		}

		// ---- Finding and showing ----

		private static List<GameObject> Roots()
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in EngineHost.AllObjects)
			{
				if (go.transform.parent == null)
				{
					roots.Add(go);
				}
			}
			return roots;
		}

		private static GameObject FindObject(string path, bool activeOnly)
		{
			if (string.IsNullOrEmpty(path))
			{
				return null;
			}
			bool fromRoot = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			IReadOnlyList<GameObject> all = EngineHost.AllObjects;
			for (int i = all.Count - 1; i >= 0; i--)
			{
				GameObject go = all[i];
				if ((activeOnly && !go.activeInHierarchy) || !Matches(go.transform, parts, fromRoot))
				{
					continue;
				}
				return go;
			}
			return null;
		}

		private static bool Matches(Transform t, string[] parts, bool fromRoot)
		{
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
			{
				if (t == null || !NameIs(t.name, parts[i]))
				{
					return false;
				}
			}
			return !fromRoot || t == null;
		}

		private static bool NameIs(string name, string wanted)
		{
			return name == wanted || name == wanted + "(Clone)";
		}

		private static void ShowTexts(Transform t, StringBuilder sb)
		{
			if (!t.gameObject.activeSelf || t.localScale.x == 0f || t.localScale.y == 0f)
			{
				return;
			}
			Text text = t.GetComponent<Text>();
			if (text != null && text.enabled)
			{
				sb.Append(PathOf(t)).Append(": ").Append((text.text ?? "").Replace("\n", "\\n")).Append('\n');
			}
			foreach (Transform child in t)
			{
				ShowTexts(child, sb);
			}
		}

		public static string PathOf(Transform t)
		{
			string path = t.name;
			for (Transform p = t.parent; p != null; p = p.parent)
			{
				path = p.name + "/" + path;
			}
			return path;
		}
	}
}
