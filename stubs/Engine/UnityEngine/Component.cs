// Stand-in for the engine's components: UnityEngine.Component and Behaviour.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A component takes its GameObject from s_attaching, which the host sets just before creating
	/// one and this constructor clears, unlike Unity, where components aren't built with new.
	/// </summary>
	public class Component : Object
	{
		[ThreadStatic] internal static GameObject s_attaching;

		internal GameObject m_gameObject;

		public Component()
		{
			m_gameObject = s_attaching;
			s_attaching = null;
		}

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }

		public string tag
		{
			get { return m_gameObject.tag; }
			set { m_gameObject.tag = value; }
		}

		internal override string GetName() { return m_gameObject != null ? m_gameObject.name : base.GetName(); }

		internal override void SetName(string value)
		{
			if (m_gameObject != null)
				m_gameObject.name = value;
			else
				base.SetName(value);
		}

		public bool CompareTag(string tag) { return m_gameObject.CompareTag(tag); }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				if (m_gameObject != null)
					EngineHost.Refresh(this);
			}
		}

		public bool isActiveAndEnabled { get { return m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy; } }
	}
}
