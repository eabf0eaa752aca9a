// Stand-in for the Unity engine API, written for this project: UnityEngine.SceneManagement.
// Scenes are built in code: loading a scene destroys the root objects not kept with
// DontDestroyOnLoad, makes the scene active and calls SceneManager.SceneBuilder(name), the
// host's code that creates the scene's objects. A load asked for during a frame happens at the
// end of that frame, as in the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0
	}

	public struct Scene
	{
		readonly string sceneName;

		internal Scene(string name)
		{
			sceneName = name;
		}

		public string name { get { return sceneName; } }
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

		public static Scene GetActiveScene()
		{
			return new Scene(active);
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
				foreach (GameObject go in EngineHost.Roots())
				{
					if (!go.keepOnLoad && !go.isDestroyed)
					{
						EngineHost.DestroyNow(go);
					}
				}
				active = sceneName;
				Action<string> builder = SceneBuilder;
				if (builder != null)
				{
					builder(sceneName);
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
			BuildScenes.Clear();
		}
	}
}
