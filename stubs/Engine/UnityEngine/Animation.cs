// Stand-in for the engine's animation objects (Animator, controllers, curves): parameters held and read back, nothing animated.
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

	public class RuntimeAnimatorController : Object
	{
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
		internal float m_normalizedTime;

		public float normalizedTime { get { return m_normalizedTime; } }
		public bool IsName(string name) { return Animator.StringToHash(name) == m_nameHash; }
		public bool IsTag(string tag) { return false; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> m_parameters = new Dictionary<string, object>();
		readonly HashSet<string> m_triggers = new HashSet<string>();
		int m_state;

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
		public void Play(string stateName) { m_state = Animator.StringToHash(stateName); }

		// 컨트롤러가 없으니 매개변수는 지금까지 놓인 것들 (no controller: the parameters are those set so far)
		public AnimatorControllerParameter[] parameters
		{
			get
			{
				List<AnimatorControllerParameter> list = new List<AnimatorControllerParameter>();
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

		public int parameterCount { get { return m_parameters.Count; } }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { m_nameHash = m_state }; }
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
