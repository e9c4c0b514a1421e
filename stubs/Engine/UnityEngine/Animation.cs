// Stand-in for the engine's animation objects (Animator, controllers, curves): parameters held and read back, nothing animated; an animator
// whose controller the host has declared enters its states, calls their behaviours and sends their animation events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimatorControllerParameterType
	{
		Float = 1,
		Int = 3,
		Bool = 4,
		Trigger = 9
	}

	public class AnimatorControllerParameter
	{
		public string name { get; set; }
		public AnimatorControllerParameterType type { get; set; }
		public float defaultFloat { get; set; }
		public int defaultInt { get; set; }
		public bool defaultBool { get; set; }
	}

	// 호스트가 선언한 상태들, 앞의 것이 이긴다 (stand-in only: the states the host declares for a model's controller, the earlier winning)
	public class RuntimeAnimatorController : Object
	{
		internal readonly List<AnimatorState> m_states = new List<AnimatorState>();

		/// <summary>
		/// A state that the parameter leads to: a trigger's state plays for its length (0: for good), a bool's lasts while the bool
		/// is true; then the animator goes back to the last state declared, where it rests. A playing state is cut short only by a
		/// bool's state declared before it.
		/// </summary>
		public AnimatorState AddState(string name, string tag, string parameter, AnimatorControllerParameterType type, float length, params Type[] behaviours)
		{
			AnimatorState state = new AnimatorState { name = name, tag = tag, parameter = parameter, type = type, length = length, behaviours = behaviours };
			m_states.Add(state);
			return state;
		}
	}

	// 선언된 상태 하나 (stand-in only: a declared state with its behaviours' types and its clip's animation events, in time order)
	public sealed class AnimatorState
	{
		public string name;
		public string tag;
		public string parameter;
		public AnimatorControllerParameterType type;
		public float length;
		public Type[] behaviours;
		public readonly List<AnimationEvent> events = new List<AnimationEvent>();
	}

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
		public int intParameter;
		public float floatParameter;
		public string stringParameter;
	}

	public class AnimatorOverrideController : RuntimeAnimatorController
	{
	}

	public class Avatar : Object
	{
	}

	public struct AnimatorStateInfo
	{
		internal int m_nameHash;
		internal int m_tagHash;
		internal float m_normalizedTime;

		public float normalizedTime { get { return m_normalizedTime; } }
		public bool IsName(string name) { return Animator.StringToHash(name) == m_nameHash; }
		public bool IsTag(string tag) { return m_tagHash != 0 && Animator.StringToHash(tag) == m_tagHash; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> m_parameters = new Dictionary<string, object>();
		readonly HashSet<string> m_triggers = new HashSet<string>();
		int m_state;
		[NonSerialized] int m_tag;
		[NonSerialized] float m_time;
		[NonSerialized] float m_length = 1f;
		[NonSerialized] RuntimeAnimatorController m_controller;
		[NonSerialized] AnimatorState m_declared;
		[NonSerialized] int m_nextEvent;
		[NonSerialized] Dictionary<AnimatorState, StateMachineBehaviour[]> m_behaviours;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public Avatar avatar { get; set; }
		public float speed { get; set; } = 1f;

		internal static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }

		public void SetBool(string name, bool value) { m_parameters[name] = value; }
		public bool GetBool(string name) { object v; return m_parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
		public void SetFloat(string name, float value) { m_parameters[name] = value; }
		public void SetInteger(string name, int value) { m_parameters[name] = value; }
		public void SetTrigger(string name) { m_parameters[name] = true; m_triggers.Add(name); }
		public void ResetTrigger(string name) { m_parameters[name] = false; m_triggers.Add(name); }

		public void Play(string stateName)
		{
			AnimatorState state = Declared() == null ? null : m_controller.m_states.Find(s => s.name == stateName);
			if (state != null)
				Switch(state);
			else
			{
				m_state = StringToHash(stateName);
				m_tag = 0;
				m_time = 0f;
				m_length = 1f;
			}
		}

		// 선언된 컨트롤러의 매개변수, 없으면 지금까지 놓인 것들 (the declared controller's parameters; without one, those set so far)
		public AnimatorControllerParameter[] parameters
		{
			get
			{
				List<AnimatorControllerParameter> list = new List<AnimatorControllerParameter>();
				if (Declared() != null)
				{
					foreach (AnimatorState s in m_controller.m_states)
						if (s.parameter != null && !list.Exists(p => p.name == s.parameter))
							list.Add(new AnimatorControllerParameter { name = s.parameter, type = s.type });
					return list.ToArray();
				}
				foreach (KeyValuePair<string, object> p in m_parameters)
				{
					AnimatorControllerParameterType type = p.Value is float ? AnimatorControllerParameterType.Float
						: p.Value is int ? AnimatorControllerParameterType.Int
						: m_triggers.Contains(p.Key) ? AnimatorControllerParameterType.Trigger : AnimatorControllerParameterType.Bool;
					list.Add(new AnimatorControllerParameter { name = p.Key, type = type });
				}
				return list.ToArray();
			}
		}

		public int parameterCount { get { return parameters.Length; } }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { m_nameHash = m_state, m_tagHash = m_tag, m_normalizedTime = m_length > 0f ? m_time / m_length : 0f };
		}

		// 선언된 컨트롤러: 바뀌면 쉬는 상태에서 다시 시작한다 (the declared controller; a new one starts again in its resting state)
		RuntimeAnimatorController Declared()
		{
			RuntimeAnimatorController controller = runtimeAnimatorController;
			if (controller == null || controller.m_states.Count == 0)
				return null;
			if (controller != m_controller)
			{
				m_controller = controller;
				m_behaviours = new Dictionary<AnimatorState, StateMachineBehaviour[]>();
				Enter(controller.m_states[controller.m_states.Count - 1]);
			}
			return controller;
		}

		// 한 프레임: 시간이 가고, 지난 이벤트를 보내고, 다음 상태로 (one frame, called by the player loop: time passes, the events
		// passed are sent, and the state that the parameters lead to is entered)
		internal void Tick(float deltaTime)
		{
			m_time += deltaTime * speed;
			if (Declared() == null)
				return;
			AnimatorState current = m_declared;
			while (m_declared == current && m_nextEvent < current.events.Count && current.events[m_nextEvent].time <= m_time)
				Send(current.events[m_nextEvent++]);
			if (m_declared != current)
				return;
			bool done = current.type == AnimatorControllerParameterType.Bool ? !GetBool(current.parameter) : current.length > 0f && m_time >= current.length;
			foreach (AnimatorState state in m_controller.m_states)
			{
				if (state == current && !done)
					return;
				object set;
				if (state.parameter == null || !m_parameters.TryGetValue(state.parameter, out set) || !(set is bool) || !(bool)set)
					continue;
				if (!done && current.length > 0f && state.type != AnimatorControllerParameterType.Bool)
					continue;
				Switch(state);
				return;
			}
			if (done)
				Switch(m_controller.m_states[m_controller.m_states.Count - 1]);
		}

		void Enter(AnimatorState state)
		{
			m_declared = state;
			m_state = StringToHash(state.name);
			m_tag = StringToHash(state.tag);
			m_time = 0f;
			m_length = state.length > 0f ? state.length : 1f;
			m_nextEvent = 0;
			if (state.type == AnimatorControllerParameterType.Trigger)
				m_parameters[state.parameter] = false;
		}

		// 들어가는 상태의 OnStateEnter 다음에 나온 상태의 OnStateExit (the state entered is told first, then the state left)
		void Switch(AnimatorState next)
		{
			AnimatorState previous = m_declared;
			AnimatorStateInfo left = GetCurrentAnimatorStateInfo(0);
			Enter(next);
			AnimatorStateInfo entered = GetCurrentAnimatorStateInfo(0);
			foreach (StateMachineBehaviour behaviour in Behaviours(next))
				Call(() => behaviour.OnStateEnter(this, entered, 0));
			if (previous != null)
				foreach (StateMachineBehaviour behaviour in Behaviours(previous))
					Call(() => behaviour.OnStateExit(this, left, 0));
		}

		StateMachineBehaviour[] Behaviours(AnimatorState state)
		{
			StateMachineBehaviour[] list;
			if (!m_behaviours.TryGetValue(state, out list))
			{
				list = new StateMachineBehaviour[state.behaviours.Length];
				for (int i = 0; i < list.Length; i++)
					list[i] = (StateMachineBehaviour)Activator.CreateInstance(state.behaviours[i]);
				m_behaviours[state] = list;
			}
			return list;
		}

		// 이벤트는 같은 객체의 스크립트들이 받는다, 받는 쪽의 인자 형에 맞춰 (the object's scripts receive the event, with the
		// parameter their method takes)
		void Send(AnimationEvent e)
		{
			EngineHost.SendToScripts(gameObject, e.functionName, type => type == typeof(int) ? e.intParameter
				: type == typeof(float) ? e.floatParameter : type == typeof(string) ? (object)e.stringParameter : null);
		}

		static void Call(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.Exception(e);
			}
		}
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class ScriptableObject : Object
	{
	}

	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
	}

	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		// 키 사이를 곧게 잇는다 (linear between keys)
		public float Evaluate(float time)
		{
			if (keys == null || keys.Length == 0)
				return 0f;
			if (time <= keys[0].time)
				return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				if (time <= keys[i].time)
				{
					float span = keys[i].time - keys[i - 1].time;
					float t = span > 0f ? (time - keys[i - 1].time) / span : 1f;
					return Mathf.LerpUnclamped(keys[i - 1].value, keys[i].value, t);
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}
