// Stand-in for UnityEngine.Component: the owning GameObject, its Transform, component lookups, SendMessageUpwards.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject m_gameObject;
		// Lifecycle state kept by Host: Awake done, Start done, OnEnable delivered (and no OnDisable since).
		[NonSerialized] internal bool m_awoken, m_started, m_on;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }

		// Calls the method on every MonoBehaviour of this object and its parents (active ones).
		public void SendMessageUpwards(string methodName)
		{
			bool received = false;
			for (Transform t = transform; (object)t != null; t = t.m_parent)
			{
				if (!t.m_gameObject.activeInHierarchy) continue;
				foreach (Component c in t.m_gameObject.components.ToArray())
					if (c is MonoBehaviour && Host.Call(c, methodName)) received = true;
			}
			if (!received) Debug.LogError(string.Format("SendMessage {0} has no receiver!", methodName));
		}
	}
}
