// Stand-in for UnityEngine.Behaviour, MonoBehaviour (coroutines, Invoke) and ScriptableObject.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		[NonSerialized] internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (m_awoken) Host.UpdateState(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Host.FindMethod(GetType(), methodName);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError(string.Format("Coroutine '{0}' couldn't be started!", methodName));
				return null;
			}
			return Host.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}
		public void StopCoroutine(IEnumerator routine) { if (routine != null) Host.StopCoroutines(this, routine, null); }
		public void StopCoroutine(string methodName) { if (methodName != null) Host.StopCoroutines(this, null, methodName); }
		public void StopAllCoroutines() { Host.StopCoroutines(this, null, null); }

		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Invocation(this, methodName, time)); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			// Only the constructor runs here, unlike Unity, whose CreateInstance also calls the
			// new object's Awake and OnEnable.
			return (T)Activator.CreateInstance(typeof(T), true);
		}
	}
}
