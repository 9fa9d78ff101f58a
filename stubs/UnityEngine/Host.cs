// The host's side of the engine stand-in: runs frames (messages, coroutines, invokes, destroys, scene loads)
// and holds the live objects. Not a Unity type; the player and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		internal const float FrameTime = 1f / 30f;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		internal static int frameCount;
		internal static double time;

		// Logged errors and exceptions, for tests.
		public static List<string> Errors = new List<string>();

		// Live components (not destroyed, not part of a prefab) in creation order.
		public static IEnumerable<Component> Components
		{
			get
			{
				foreach (Component c in components.ToArray())
					if (!c.m_destroyed && !c.m_gameObject.InPrefab) yield return c;
			}
		}

		// A GameObject kept out of the scene: it and everything under it get no messages; Instantiate gives live copies.
		public static GameObject NewPrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.m_prefab = true;
			return go;
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame()
		{
			frameCount++;
			time += FrameTime;
			Component[] all = components.ToArray();
			foreach (Component c in all)
			{
				if (!c.m_on || c.m_started || c.m_destroyed || !(c is MonoBehaviour)) continue;
				c.m_started = true;
				Call(c, "Start");
			}
			// Only Start and Update go out each frame; Unity also sends FixedUpdate and
			// LateUpdate, which this host never calls.
			foreach (Component c in all)
				if (c.m_on && c.m_started && !c.m_destroyed && c is MonoBehaviour) Call(c, "Update");

			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && Ready(co)) Step(co);
			coroutines.RemoveAll(co => co.done);

			foreach (Invocation i in invokes.ToArray())
			{
				if (frameCount <= i.frame || time + 1e-6 < i.due) continue;
				invokes.Remove(i);
				if (!i.owner.m_destroyed && !Call(i.owner, i.method))
					Debug.LogError(string.Format("Trying to Invoke method: {0}.{1} couldn't be called.", i.owner.GetType().Name, i.method));
			}

			foreach (KeyValuePair<Object, double> d in destroys.ToArray())
				if (time + 1e-6 >= d.Value) { destroys.Remove(d); DestroyNow(d.Key); }

			SceneManager.LoadPending();
		}

		// OnApplicationQuit to every awake MonoBehaviour of an active object, then PlayerPrefs saved.
		public static void Quit()
		{
			foreach (Component c in Components)
				if (c is MonoBehaviour && c.m_awoken && c.m_gameObject.activeInHierarchy) Call(c, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		// Forgets every object (including DontDestroyOnLoad ones and prefabs; OnDisable only), time, coroutines,
		// invokes, registered scenes and resources, logged errors and the loaded PlayerPrefs.
		public static void Reset()
		{
			foreach (Component c in components.ToArray()) if (!c.m_gameObject.InPrefab) Disable(c);
			foreach (GameObject go in objects) go.m_destroyed = true;
			foreach (Component c in components) c.m_destroyed = true;
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			frameCount = 0;
			time = 0;
			SceneManager.Clear();
			Resources.Clear();
			PlayerPrefs.Forget();
			Errors.Clear();
		}

		// Brings the components of go and its children to their state: Awake on first activation, OnEnable/OnDisable.
		internal static void Refresh(GameObject go)
		{
			if (go.m_destroyed) return;
			foreach (Component c in go.components.ToArray()) UpdateState(c);
			foreach (Transform t in go.m_transform.children.ToArray())
				if (t.m_parent == (object)go.m_transform) Refresh(t.m_gameObject);
		}

		internal static void UpdateState(Component c)
		{
			if (c.m_destroyed) return;
			GameObject go = c.m_gameObject;
			if (!c.m_awoken)
			{
				if (!go.activeInHierarchy) return;
				c.m_awoken = true;
				Call(c, "Awake");
				if (c.m_destroyed) return;
			}
			bool live = go.activeInHierarchy;
			Behaviour b = c as Behaviour;
			bool on = live && (b == null || b.m_enabled);
			if (on != c.m_on)
			{
				c.m_on = on;
				Call(c, on ? "OnEnable" : "OnDisable");
			}
			if (!live && c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, null, null);
		}

		// Calls the named parameterless instance method (any access, inherited too); false when there is none.
		// An exception is logged and the frame goes on.
		internal static bool Call(Object target, string name)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return false;
			try { m.Invoke(target, null); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			return true;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> cache;
			if (!methods.TryGetValue(type, out cache)) methods[type] = cache = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (cache.TryGetValue(name, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == 0) { found = m; break; }
			cache[name] = found;
			return found;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner.m_destroyed || !owner.m_gameObject.activeInHierarchy)
			{
				Debug.LogError(string.Format("Coroutine couldn't be started because the game object '{0}' is inactive!", owner.name));
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.routine = routine;
			co.methodName = methodName;
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			object current;
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
				current = co.routine.Current;
			}
			catch (Exception e) { co.done = true; Debug.LogError(e); return; }
			co.yieldFrame = frameCount;
			co.wait = current;
			WaitForSeconds w = current as WaitForSeconds;
			if (w != null) co.resumeAt = time + w.seconds;
			IEnumerator nested = current as IEnumerator;
			if (nested != null) co.wait = StartCoroutine(co.owner, nested, null);
		}

		static bool Ready(Coroutine co)
		{
			if (frameCount <= co.yieldFrame) return false;
			object w = co.wait;
			if (w is WaitForSeconds) return time + 1e-6 >= co.resumeAt;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is WWW) return ((WWW)w).isDone;
			// Any other yielded value, null included, resumes on the next frame, so yield
			// instructions other than these four are not waited for, unlike in Unity.
			return true;
		}

		// Stops the owner's coroutines: those running routine, those started by methodName, or all when both are null.
		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)owner && (routine == null || co.routine == routine) && (methodName == null || co.methodName == methodName))
					co.done = true;
		}

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public int frame;
			public Invocation(MonoBehaviour owner, string method, float delay)
			{
				this.owner = owner;
				this.method = method;
				due = time + delay;
				frame = frameCount;
			}
		}

		internal static void DestroyLater(Object obj, float delay)
		{
			if ((object)obj != null) destroys.Add(new KeyValuePair<Object, double>(obj, time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.m_destroyed) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				Transform parent = go.m_transform.m_parent;
				Component[] all = go.GetComponentsInChildren<Component>(true);
				Transform[] tree = go.GetComponentsInChildren<Transform>(true);
				foreach (Component x in all) Disable(x);
				foreach (Component x in all) Finish(x);
				foreach (Transform t in tree)
				{
					t.m_gameObject.m_destroyed = true;
					objects.Remove(t.m_gameObject);
				}
				if ((object)parent != null) parent.children.Remove(go.m_transform);
			}
			else if (c != null)
			{
				Disable(c);
				Finish(c);
				c.m_gameObject.components.Remove(c);
			}
		}

		static void Disable(Component c)
		{
			if (c.m_destroyed) return;
			if (c.m_on) { c.m_on = false; Call(c, "OnDisable"); }
			if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, null, null);
		}

		static void Finish(Component c)
		{
			if (c.m_destroyed) return;
			if (c.m_awoken) Call(c, "OnDestroy");
			c.m_destroyed = true;
			components.Remove(c);
			invokes.RemoveAll(i => i.owner == (object)c);
		}
	}
}
