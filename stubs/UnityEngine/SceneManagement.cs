// Stand-in for the Unity engine API, written for this project: UnityEngine.SceneManagement.
// Scenes are built in code: loading a scene destroys the root objects not kept with
// DontDestroyOnLoad, makes the scene active and calls SceneManager.SceneBuilder(name), the
// host's code that creates the scene's objects. A load asked for during a frame happens at the
// end of that frame, as in the engine.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0
	}

	public struct Scene
	{
		readonly string sceneName;
		readonly bool keptObjects;

		internal Scene(string name, bool dontDestroyScene)
		{
			sceneName = name;
			keptObjects = dontDestroyScene;
		}

		public string name { get { return sceneName; } }

		public static bool operator ==(Scene a, Scene b) { return a.sceneName == b.sceneName && a.keptObjects == b.keptObjects; }
		public static bool operator !=(Scene a, Scene b) { return !(a == b); }
		public override bool Equals(object other) { return other is Scene && this == (Scene)other; }
		public override int GetHashCode() { return (sceneName ?? "").GetHashCode(); }
	}

	public static class SceneManager
	{
		static string active;
		static string pending;
		static bool loading;

		// Builds the named scene's objects (set by the host).
		public static Action<string> SceneBuilder;

		// Scene names by build index (set by the host).
		public static readonly List<string> BuildScenes = new List<string>();

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;

		public static Scene GetActiveScene()
		{
			return new Scene(active, false);
		}

		public static void LoadScene(string sceneName)
		{
			LoadScene(sceneName, LoadSceneMode.Single);
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			if (EngineHost.InFrame || loading)
			{
				pending = sceneName;
				return;
			}
			Load(sceneName);
		}

		// Runs a load asked for during the frame (EngineHost calls it at the end of the frame).
		internal static void RunPendingLoad()
		{
			while (pending != null && !loading)
			{
				string name = pending;
				pending = null;
				Load(name);
			}
		}

		static void Load(string sceneName)
		{
			loading = true;
			try
			{
				string old = active;
				foreach (GameObject go in EngineHost.Roots())
				{
					if (!go.keepOnLoad && !go.isDestroyed)
					{
						EngineHost.DestroyNow(go);
					}
				}
				if (old != null && sceneUnloaded != null)
				{
					sceneUnloaded(new Scene(old, false));
				}
				active = sceneName;
				Time.SceneLoaded();
				Action<string> builder = SceneBuilder;
				if (builder != null)
				{
					builder(sceneName);
				}
				if (sceneLoaded != null)
				{
					sceneLoaded(GetActiveScene(), LoadSceneMode.Single);
				}
			}
			finally
			{
				loading = false;
			}
			RunPendingLoad();
		}

		internal static void Reset()
		{
			active = null;
			pending = null;
			loading = false;
			SceneBuilder = null;
			sceneLoaded = null;
			sceneUnloaded = null;
			BuildScenes.Clear();
		}
	}
}
