// Stand-in for the engine's script base class (UnityEngine.MonoBehaviour): messages, coroutines, Invoke.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_onEnabled;
		internal bool m_started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineHost.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo method = EngineHost.FindMethod(GetType(), methodName);
			if (method == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
			IEnumerator routine = method.Invoke(this, args) as IEnumerator;
			return routine == null ? null : EngineHost.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine) { EngineHost.StopCoroutines(this, c => c.m_root == routine); }
		public void StopCoroutine(Coroutine routine) { EngineHost.StopCoroutines(this, c => c == routine); }
		public void StopCoroutine(string methodName) { EngineHost.StopCoroutines(this, c => c.m_methodName == methodName); }
		public void StopAllCoroutines() { EngineHost.StopCoroutines(this, c => true); }

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { EngineHost.Invoke(this, methodName, time); }
		public void CancelInvoke(string methodName) { EngineHost.CancelInvoke(this, methodName); }
	}
}
