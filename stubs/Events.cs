// Stand-in for Unity's events (UnityEngine.Events): UnityAction delegates and UnityEvent /
// UnityEvent<T0>, the listener lists that buttons, scroll bars and the game's own events
// (IntEvent, onAdSuccess, onSetStateDone, tutorial callbacks) call. Only runtime listeners
// (AddListener); listeners run in the order they were added, and a listener added or removed
// while the event is being invoked takes effect from the next Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		readonly List<Delegate> listeners = new List<Delegate>();

		// Set by the UI component that owns the event (a Button): when it answers false the
		// invoke is ignored, as a tap on a non-interactable or inactive button is.
		internal Func<bool> invokeGate;

		public void RemoveAllListeners()
		{
			listeners.Clear();
		}

		internal void AddDelegate(Delegate call)
		{
			if (call == null)
				return;
			listeners.Add(call);
		}

		internal void RemoveDelegate(Delegate call)
		{
			if (call == null)
				return;
			listeners.RemoveAll(d => d.Equals(call));
		}

		// The listeners as they are when an invoke begins (later changes wait for the next one),
		// or null when the owner refuses the invoke.
		internal Delegate[] ListenersForInvoke()
		{
			if (invokeGate != null && !invokeGate())
				return null;
			return listeners.ToArray();
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public UnityEvent()
		{
		}

		public void AddListener(UnityAction call)
		{
			AddDelegate(call);
		}

		public void RemoveListener(UnityAction call)
		{
			RemoveDelegate(call);
		}

		public void Invoke()
		{
			Delegate[] calls = ListenersForInvoke();
			if (calls == null)
				return;
			foreach (Delegate d in calls)
				((UnityAction)d)();
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public UnityEvent()
		{
		}

		public void AddListener(UnityAction<T0> call)
		{
			AddDelegate(call);
		}

		public void RemoveListener(UnityAction<T0> call)
		{
			RemoveDelegate(call);
		}

		public void Invoke(T0 arg0)
		{
			Delegate[] calls = ListenersForInvoke();
			if (calls == null)
				return;
			foreach (Delegate d in calls)
				((UnityAction<T0>)d)(arg0);
		}
	}
}
