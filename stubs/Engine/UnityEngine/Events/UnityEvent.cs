// Stand-in for the engine's UnityEngine.Events: listener lists that run their listeners when invoked,
// but those whose target object has been destroyed.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	static class Listener
	{
		// 대상이 부서진 리스너는 불리지 않는다 (a listener whose target is a destroyed object is skipped)
		internal static bool Alive(System.Delegate call)
		{
			Object target = call.Target as Object;
			return (object)target == null || target;
		}
	}

	public class UnityEvent
	{
		List<UnityAction> m_calls = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			m_calls.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			m_calls.RemoveAll(c => c.Equals(call));
		}

		public void RemoveAllListeners()
		{
			m_calls.Clear();
		}

		// A listener added or removed while invoking counts from the next call.
		public void Invoke()
		{
			foreach (UnityAction call in m_calls.ToArray())
				if (Listener.Alive(call))
					call();
		}
	}

	public abstract class UnityEvent<T0>
	{
		List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call)
		{
			m_calls.Add(call);
		}

		public void RemoveListener(UnityAction<T0> call)
		{
			m_calls.RemoveAll(c => c.Equals(call));
		}

		public void RemoveAllListeners()
		{
			m_calls.Clear();
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in m_calls.ToArray())
				if (Listener.Alive(call))
					call(arg0);
		}
	}
}
