// Stand-in for UnityEngine.GameObject: components, activation, lookups by name and tag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal Transform m_transform;
		[NonSerialized] internal bool m_active = true, m_prefab, m_dontDestroy;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool rect)
		{
			m_name = name;
			Host.objects.Add(this);
			m_transform = rect ? new RectTransform() : new Transform();
			Attach(m_transform);
		}

		internal void Attach(Component c)
		{
			c.m_gameObject = this;
			components.Add(c);
			Host.components.Add(c);
		}

		public Transform transform { get { return m_transform; } }
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy { get { return !m_destroyed && ActiveChain && !InPrefab; } }
		// Active by its own flags and its parents' (prefab or not).
		internal bool ActiveChain { get { return m_active && ((object)m_transform.m_parent == null || m_transform.m_parent.m_gameObject.ActiveChain); } }
		internal bool InPrefab { get { return m_prefab || ((object)m_transform.m_parent != null && m_transform.m_parent.m_gameObject.InPrefab); } }

		public void SetActive(bool value)
		{
			if (m_active == value || m_destroyed) return;
			m_active = value;
			Host.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		internal Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(m_transform is RectTransform)) m_transform.ToRect();
				return m_transform;
			}
			if (type.Namespace == "UnityEngine.UI" || type.FullName == "UnityEngine.Canvas") m_transform.ToRect();
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Host.UpdateState(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T && !c.m_destroyed) return (T)(object)c;
			return default(T);
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.m_destroyed) list.Add((T)(object)c);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			if (includeInactive || ActiveChain) Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (go.m_destroyed || (!includeInactive && !go.m_active)) return;
			foreach (Component c in go.components)
				if (c is T && !c.m_destroyed) list.Add((T)(object)c);
			foreach (Transform child in go.m_transform.children.ToArray())
				Collect(child.m_gameObject, includeInactive, list);
		}
		// Searches this object and its parents, active or not.
		public T GetComponentInParent<T>()
		{
			// Unlike this stub, Unity's GetComponentInParent without includeInactive skips
			// inactive objects.
			for (Transform t = m_transform; (object)t != null; t = t.m_parent)
			{
				T found = t.m_gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public static GameObject Find(string name)
		{
			// Only an exact name matches here; Unity's Find also reads a name containing '/' as a
			// path down the hierarchy.
			foreach (GameObject go in Host.objects.ToArray())
				if (go.m_name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that no live object carries gives null in this stub, unlike Unity, which
			// throws for a tag not defined in its tag manager.
			foreach (GameObject go in Host.objects.ToArray())
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}
}
