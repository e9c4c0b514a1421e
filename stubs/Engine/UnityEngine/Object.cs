// Stand-in for the engine's object model: UnityEngine.Object (names, destruction, copies, look-ups).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextInstanceId;

		internal int m_instanceId = NextInstanceId();
		internal bool m_destroyed;
		string m_name = "";

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return m_name; }
		internal virtual void SetName(string value) { m_name = value; }

		internal static int NextInstanceId() { return ++s_nextInstanceId; }

		public int GetInstanceID() { return m_instanceId; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }

		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x), yNull = IsNull(y);
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		// 엔진처럼: 없어진 객체도 자기 자신과는 같다 (as the engine's: a destroyed object still equals itself; equal to null once destroyed)
		public override bool Equals(object other)
		{
			if (other == null)
				return m_destroyed;
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() { return m_instanceId; }

		// 복제된 자리의 새 객체 (a blank instance of the same type, for Instantiate)
		internal Object CloneShallow() { return (Object)MemberwiseClone(); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			EngineHost.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj))
				return;
			EngineHost.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component)
				go = ((Component)target).gameObject;
			// For a child object this stub moves the whole root into the kept scene, while Unity
			// only accepts root objects and warns for any other.
			if (go != null)
				go.transform.root.gameObject.m_scene = EngineHost.DontDestroyScene;
		}

		public static Object Instantiate(Object original) { return EngineHost.Instantiate(original, null, false, null, null); }
		public static Object Instantiate(Object original, Transform parent) { return EngineHost.Instantiate(original, parent, false, null, null); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return EngineHost.Instantiate(original, parent, instantiateInWorldSpace, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return EngineHost.Instantiate(original, null, true, position, rotation); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return EngineHost.Instantiate(original, parent, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)EngineHost.Instantiate(original, null, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)EngineHost.Instantiate(original, parent, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)EngineHost.Instantiate(original, parent, worldPositionStays, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)EngineHost.Instantiate(original, null, true, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)EngineHost.Instantiate(original, parent, true, position, rotation); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in EngineHost.FindObjects(type))
				return o;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in EngineHost.FindObjects(typeof(T)))
				list.Add((T)o);
			return list.ToArray();
		}

		// 그 형의 배열 (an array of that type, as the engine's)
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>(EngineHost.FindObjects(type));
			Object[] found = (Object[])Array.CreateInstance(type, list.Count);
			list.CopyTo(found);
			return found;
		}
	}
}
