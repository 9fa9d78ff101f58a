// Stand-in for Unity's event types (UnityEngine.Events): delegates and events whose listeners are
// kept in a list and called in the order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public class UnityEvent
	{
		// Listeners added at run time are not serialized, so a copy made by Instantiate starts
		// without them, as in Unity.
		[NonSerialized] private List<UnityAction> listeners;

		private List<UnityAction> Calls
		{
			get { if (listeners == null) listeners = new List<UnityAction>(); return listeners; }
		}

		public void AddListener(UnityAction call) { Calls.Add(call); }
		public void RemoveListener(UnityAction call) { Calls.Remove(call); }
		public void RemoveAllListeners() { Calls.Clear(); }

		// A copy is walked, so a listener may add or remove listeners while the event runs.
		public void Invoke()
		{
			foreach (UnityAction call in Calls.ToArray())
				call();
		}
	}

	[Serializable]
	public class UnityEvent<T0>
	{
		// Listeners added at run time are not serialized, so a copy made by Instantiate starts
		// without them, as in Unity.
		[NonSerialized] private List<UnityAction<T0>> listeners;

		private List<UnityAction<T0>> Calls
		{
			get { if (listeners == null) listeners = new List<UnityAction<T0>>(); return listeners; }
		}

		public void AddListener(UnityAction<T0> call) { Calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Calls.Remove(call); }
		public void RemoveAllListeners() { Calls.Clear(); }

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in Calls.ToArray())
				call(arg0);
		}
	}

	[Serializable]
	public class UnityEvent<T0, T1>
	{
		// Listeners added at run time are not serialized, so a copy made by Instantiate starts
		// without them, as in Unity.
		[NonSerialized] private List<UnityAction<T0, T1>> listeners;

		private List<UnityAction<T0, T1>> Calls
		{
			get { if (listeners == null) listeners = new List<UnityAction<T0, T1>>(); return listeners; }
		}

		public void AddListener(UnityAction<T0, T1> call) { Calls.Add(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { Calls.Remove(call); }
		public void RemoveAllListeners() { Calls.Clear(); }

		public void Invoke(T0 arg0, T1 arg1)
		{
			foreach (UnityAction<T0, T1> call in Calls.ToArray())
				call(arg0, arg1);
		}
	}
}
