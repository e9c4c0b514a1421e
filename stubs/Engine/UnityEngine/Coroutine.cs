// Stand-in for the engine's coroutine and yield types (Coroutine, WaitForSeconds, WaitUntil, AsyncOperation...).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_root;
		internal string m_methodName;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal object m_wait;
		internal float m_resumeTime;
		internal int m_resumeFrame;
		internal bool m_done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;

		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_predicate;

		public WaitUntil(Func<bool> predicate) { m_predicate = predicate; }

		public override bool keepWaiting { get { return !m_predicate(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_done;

		/// <summary>
		/// Only isDone is offered; Unity's AsyncOperation also has progress, allowSceneActivation
		/// and a completed event.
		/// </summary>
		public bool isDone { get { return m_done; } }
	}
}
