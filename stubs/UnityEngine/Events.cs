// Stand-in for the Unity engine API, written for this project: UnityEngine.Events. A UnityEvent
// holds its listeners in the order added and calls them all on Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		internal List<Delegate> listeners = new List<Delegate>();

		internal void Add(Delegate d)
		{
			if (d != null)
			{
				listeners.Add(d);
			}
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }

		public void Invoke()
		{
			foreach (Delegate d in listeners.ToArray())
			{
				((UnityAction)d)();
			}
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }

		public void Invoke(T0 arg0)
		{
			foreach (Delegate d in listeners.ToArray())
			{
				((UnityAction<T0>)d)(arg0);
			}
		}
	}
}
