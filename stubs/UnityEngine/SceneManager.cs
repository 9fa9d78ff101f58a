// Stand-in for UnityEngine.SceneManagement: scenes are builders registered by name (no scene files).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static List<KeyValuePair<string, AsyncOperation>> pending = new List<KeyValuePair<string, AsyncOperation>>();
		static string active = "";

		public static void Register(string name, Action build) { builders[name] = build; }

		public static Scene GetActiveScene() { Scene s = new Scene(); s.name = active; return s; }

		// The load happens at the end of the current frame.
		public static void LoadScene(string sceneName)
		{
			if (!Known(sceneName)) return;
			pending.Add(new KeyValuePair<string, AsyncOperation>(sceneName, null));
		}

		// progress rises to 0.9 over a few frames and holds there while allowSceneActivation is false;
		// once it is allowed, the scene activates a frame later.
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			AsyncOperation op = new AsyncOperation();
			if (Known(sceneName)) pending.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
			return op;
		}

		static bool Known(string sceneName)
		{
			if (builders.ContainsKey(sceneName)) return true;
			Debug.LogError(string.Format("Scene '{0}' couldn't be loaded because it has not been registered.", sceneName));
			return false;
		}

		internal static void LoadPending()
		{
			foreach (KeyValuePair<string, AsyncOperation> p in pending.ToArray())
			{
				AsyncOperation op = p.Value;
				if (op != null)
				{
					op.progress = Math.Min(0.9f, op.progress + 0.3f);
					if (op.progress < 0.9f || !op.allowSceneActivation) continue;
					// The scene activates at the end of the frame after the one that allowed it.
					if (!op.activating) { op.activating = true; continue; }
				}
				pending.Remove(p);
				Load(p.Key);
				if (op != null) { op.progress = 1f; op.isDone = true; }
			}
		}

		static void Load(string sceneName)
		{
			foreach (GameObject go in Host.objects.ToArray())
				if ((object)go.transform.m_parent == null && !go.m_dontDestroy && !go.m_prefab && !go.m_destroyed)
					Object.DestroyImmediate(go);
			active = sceneName;
			Debug.Log("Scene loaded: " + sceneName);
			try { builders[sceneName](); }
			catch (Exception e) { Debug.LogError(e); }
		}

		internal static void Clear()
		{
			builders.Clear();
			pending.Clear();
			active = "";
		}
	}
}
