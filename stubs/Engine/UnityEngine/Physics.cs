// Stand-in for the engine's physics (colliders, rays, layers): shapes held as values; no collision is simulated, but a trigger
// reached (boxes around the colliders meet, one of the two with a Rigidbody) calls OnTriggerEnter and OnTriggerExit on both sides,
// and a ray hits the boxes around the colliders on its mask's layers, nearest first.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct LayerMask
	{
		static readonly List<string> s_names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		// 프로젝트의 층 이름: 처음 물을 때 빈 번호를 준다 (project layers get a free number when first asked)
		public static int NameToLayer(string layerName)
		{
			int index = s_names.IndexOf(layerName);
			if (index >= 0 && layerName != "")
				return index;
			if (s_names.Count >= 32 || string.IsNullOrEmpty(layerName))
				return -1;
			s_names.Add(layerName);
			return s_names.Count - 1;
		}

		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		// 월드 축에 나란한 상자의 반 크기 (the half size of the box around it, along the world's axes)
		internal virtual Vector3 Extents { get { return Vector3.zero; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;

		internal override Vector3 Extents { get { return Vector3.Scale(size, transform.lossyScale) * 0.5f; } }
	}

	public class CapsuleCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;

		internal override Vector3 Extents { get { return Vector3.Scale(new Vector3(radius, Mathf.Max(height * 0.5f, radius), radius), transform.lossyScale); } }
	}

	public class Rigidbody : Component
	{
		public bool useGravity { get; set; } = true;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

		// 한 프레임: 만난 트리거와 떠난 트리거를 알린다 (one frame, called by the player loop: the pairs with a trigger that began or
		// ceased to meet are told)
		internal static void Tick()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (Object o in EngineHost.FindObjects(typeof(Collider)))
				if (((Collider)o).enabled)
					colliders.Add((Collider)o);
			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && (HasBody(a) || HasBody(b)) && Meet(a, b))
						touching.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
				}
			}
			HashSet<(Collider, Collider)> before = s_touching;
			s_touching = touching;
			foreach ((Collider, Collider) pair in touching)
				if (!before.Contains(pair))
					Tell(pair, "OnTriggerEnter");
			foreach ((Collider, Collider) pair in before)
				if (!touching.Contains(pair) && colliders.Contains(pair.Item1) && colliders.Contains(pair.Item2))
					Tell(pair, "OnTriggerExit");
		}

		static bool HasBody(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
				foreach (Component component in t.gameObject.m_components)
					if (component is Rigidbody && !component.m_destroyed)
						return true;
			return false;
		}

		static bool Meet(Collider a, Collider b)
		{
			Vector3 d = a.transform.position - b.transform.position, ea = a.Extents, eb = b.Extents;
			return Mathf.Abs(d.x) <= ea.x + eb.x && Mathf.Abs(d.y) <= ea.y + eb.y && Mathf.Abs(d.z) <= ea.z + eb.z;
		}

		static void Tell((Collider, Collider) pair, string message)
		{
			EngineHost.SendToScripts(pair.Item1.gameObject, message, type => pair.Item2);
			if (pair.Item1 && pair.Item2)
				EngineHost.SendToScripts(pair.Item2.gameObject, message, type => pair.Item1);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		// 광선이 닿는 상자들, 가까운 것부터; 광선이 안에서 시작하는 것은 닿지 않는다 (the boxes the ray enters, nearest first; not one it starts inside)
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Object o in EngineHost.FindObjects(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Vector3 from = ray.origin - c.transform.position, extents = c.Extents;
				float[] origins = { from.x, from.y, from.z }, directions = { ray.direction.x, ray.direction.y, ray.direction.z }, halves = { extents.x, extents.y, extents.z };
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int axis = 0; axis < 3; axis++)
				{
					float origin = origins[axis], direction = directions[axis];
					if (Mathf.Abs(direction) < 1E-06f)
					{
						if (Mathf.Abs(origin) > halves[axis])
							far = float.NegativeInfinity;
						continue;
					}
					float t1 = (-halves[axis] - origin) / direction, t2 = (halves[axis] - origin) / direction;
					near = Mathf.Max(near, Mathf.Min(t1, t2));
					far = Mathf.Min(far, Mathf.Max(t1, t2));
				}
				if (near >= 0f && near <= far && near <= maxDistance)
					hits.Add(new RaycastHit { point = ray.origin + ray.direction * near, distance = near, collider = c });
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		// 중심이 구 안에 있는 콜라이더 (colliders whose object stands within the sphere)
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> list = new List<Collider>();
			foreach (Object o in EngineHost.FindObjects(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && Vector3.Distance(c.transform.position, position) <= radius)
					list.Add(c);
			}
			return list.ToArray();
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}
}
