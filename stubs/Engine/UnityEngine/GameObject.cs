// Stand-in for the engine's scene objects (UnityEngine.GameObject): name, tag, layer, active flag, components.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal Transform m_transform;
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_placeholder;
		internal bool m_asset;
		internal SceneData m_scene;
		string m_goName;
		string m_tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			m_goName = name;
			EngineHost.Register(this, typeof(Transform));
		}

		internal GameObject(string name, bool placeholder, bool asset, Type transformType)
		{
			m_goName = name;
			m_placeholder = placeholder;
			m_asset = asset;
			EngineHost.Register(this, transformType);
		}

		internal override string GetName() { return m_goName; }
		internal override void SetName(string value) { m_goName = value; }

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any int is kept; Unity accepts only layers 0 to 31.
		/// </summary>
		public int layer { get; set; }

		public string tag
		{
			get { return m_tag; }
			// Any string is stored; Unity throws when the tag is not defined.
			set { m_tag = value; }
		}

		public Scene scene { get { return new Scene(m_transform.root.gameObject.m_scene); } }

		public bool CompareTag(string tag) { return m_tag == tag; }

		public bool activeSelf { get { return m_activeSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (m_asset || m_destroyed || !m_activeSelf)
					return false;
				Transform parent = m_transform.m_parent;
				return parent == null || parent.m_gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value)
				return;
			m_activeSelf = value;
			EngineHost.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType) { return EngineHost.AddComponent(this, componentType); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
					return c;
			// On a placeholder, a missing component comes from EngineHost.AddBlank instead of the
			// null Unity would return, unless the type is in s_notHeldScripts.
			if (m_placeholder && !EngineHost.s_notHeldScripts.Contains(type))
				return EngineHost.AddBlank(this, type);
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			T found = FindInChildren<T>(m_transform, false);
			if (found == null && m_placeholder)
				return GetComponent<T>();
			return found;
		}

		static T FindInChildren<T>(Transform t, bool includeInactive)
		{
			if (!includeInactive && !t.m_gameObject.activeInHierarchy)
				return default(T);
			foreach (Component c in t.m_gameObject.m_components)
				if (c is T && !c.m_destroyed)
					return (T)(object)c;
			foreach (Transform child in t.m_children)
			{
				T found = FindInChildren<T>(child, includeInactive);
				if (found != null)
					return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			CollectInChildren(m_transform, includeInactive, list);
			return list.ToArray();
		}

		static void CollectInChildren<T>(Transform t, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !t.m_gameObject.activeInHierarchy)
				return;
			foreach (Component c in t.m_gameObject.m_components)
				if (c is T && !c.m_destroyed)
					list.Add((T)(object)c);
			foreach (Transform child in t.m_children)
				CollectInChildren(child, includeInactive, list);
		}

		public T GetComponentInParent<T>()
		{
			// Walks inactive parents too; Unity's GetComponentInParent skips inactive objects by
			// default.
			for (Transform t = m_transform; t != null; t = t.m_parent)
				foreach (Component c in t.m_gameObject.m_components)
					if (c is T && !c.m_destroyed)
						return (T)(object)c;
			if (m_placeholder)
				return GetComponent<T>();
			return default(T);
		}

		public static GameObject Find(string name) { return EngineHost.FindGameObject(name); }

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag gives an empty array here, unlike Unity, which throws.
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in EngineHost.LiveObjects())
				if (go.m_tag == tag && go.activeInHierarchy)
					list.Add(go);
			return list.ToArray();
		}
	}
}
