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
		Single = 0,
		Additive = 1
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
		public string path { get { return sceneName == null ? null : "Assets/Scenes/" + sceneName + ".unity"; } }
		public int buildIndex { get { return keptObjects ? -1 : SceneManager.BuildIndexOf(sceneName); } }
		public bool isLoaded { get { return sceneName != null; } }
		public bool IsValid() { return sceneName != null; }

		public int rootCount
		{
			get { return GetRootGameObjects().Length; }
		}

		public GameObject[] GetRootGameObjects()
		{
			List<GameObject> roots = new List<GameObject>();
			if (sceneName == null)
			{
				return roots.ToArray();
			}
			foreach (GameObject go in EngineHost.Roots())
			{
				if (go.keepOnLoad == keptObjects)
				{
					roots.Add(go);
				}
			}
			return roots.ToArray();
		}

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

		// Scene names by build index, for LoadScene(int) (set by the host if it is used).
		public static readonly List<string> BuildScenes = new List<string>();

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;

		public static int sceneCount
		{
			get { return active != null ? 1 : 0; }
		}

		public static int sceneCountInBuildSettings
		{
			get { return BuildScenes.Count; }
		}

		public static Scene GetActiveScene()
		{
			return new Scene(active, false);
		}

		internal static Scene DontDestroyScene()
		{
			return new Scene("DontDestroyOnLoad", true);
		}

		internal static int BuildIndexOf(string name)
		{
			return name == null ? -1 : BuildScenes.IndexOf(name);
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

		public static void LoadScene(int sceneBuildIndex)
		{
			if (sceneBuildIndex < 0 || sceneBuildIndex >= BuildScenes.Count)
			{
				Debug.LogError("Cannot load scene: Invalid scene index " + sceneBuildIndex);
				return;
			}
			LoadScene(BuildScenes[sceneBuildIndex]);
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
