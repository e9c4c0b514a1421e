// Stand-in for the engine's navigation (NavMeshAgent, NavMesh): the whole ground is walkable; an agent moves straight toward its destination at its speed,
// or, without a path, by the velocity the code gives it for the frame.
namespace UnityEngine
{
	public enum NavMeshPathStatus
	{
		PathComplete = 0,
		PathPartial = 1,
		PathInvalid = 2
	}

	public enum ObstacleAvoidanceType
	{
		NoObstacleAvoidance = 0,
		HighQualityObstacleAvoidance = 4
	}

	public struct NavMeshHit
	{
		public Vector3 position;
	}

	public sealed class NavMeshPath
	{
		public Vector3[] corners = new Vector3[0];
		public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid;
	}

	public static class NavMesh
	{
		public static int GetAreaFromName(string areaName)
		{
			switch (areaName)
			{
				case "Walkable": return 0;
				case "Not Walkable": return 1;
				case "Jump": return 2;
				default: return 3;
			}
		}

		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition };
			return true;
		}

		public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
		{
			hit = new NavMeshHit { position = targetPosition };
			return false;
		}

		public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition };
			return false;
		}

		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
		{
			path.corners = new[] { sourcePosition, targetPosition };
			path.status = NavMeshPathStatus.PathComplete;
			return true;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		Vector3 m_destination;

		public float speed { get; set; } = 3.5f;
		public float stoppingDistance { get; set; }
		public bool hasPath { get; private set; }
		public bool pathPending { get { return false; } }
		public Vector3 velocity { get; set; }
		public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }
		public Vector3 pathEndPosition { get { return hasPath ? m_destination : transform.position; } }
		public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, m_destination) : 0f; } }

		public Vector3 destination
		{
			get { return hasPath ? m_destination : transform.position; }
			set { SetDestination(value); }
		}

		public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;

		public NavMeshPath path
		{
			get
			{
				NavMeshPath p = new NavMeshPath();
				if (hasPath)
					NavMesh.CalculatePath(transform.position, m_destination, -1, p);
				return p;
			}
		}

		public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
		{
			return NavMesh.CalculatePath(transform.position, targetPosition, -1, path);
		}

		public bool SetDestination(Vector3 target)
		{
			m_destination = target;
			hasPath = true;
			return true;
		}

		public void ResetPath()
		{
			hasPath = false;
			velocity = Vector3.zero;
		}

		public void Move(Vector3 offset) { transform.position += offset; }

		// 한 프레임 이동: 목적지까지 곧게, 길이 없으면 주어진 속도로 그 프레임만 (called by the player loop each frame: straight to the
		// destination; without a path, by the velocity given, for that frame)
		internal void Tick(float deltaTime)
		{
			if (!hasPath)
			{
				transform.position += velocity * deltaTime;
				velocity = Vector3.zero;
				return;
			}
			Vector3 position = transform.position;
			Vector3 toTarget = m_destination - position;
			float distance = toTarget.magnitude;
			if (distance <= Mathf.Max(stoppingDistance, 0.001f))
			{
				velocity = Vector3.zero;
				if (stoppingDistance <= 0f)
					hasPath = false;
				return;
			}
			// 멈춤 거리 바로 안에 선다, 엔진의 에이전트처럼 (it stops just inside its stopping distance, as the engine's agent does: one
			// stopped on it measured a hair over it, remainingDistance > stoppingDistance, and the code's walk never arrived)
			float step = Mathf.Min(speed * deltaTime, distance - Mathf.Max(stoppingDistance - 0.001f, 0f));
			Vector3 direction = toTarget / distance;
			transform.position = position + direction * step;
			velocity = deltaTime > 0f ? direction * (step / deltaTime) : Vector3.zero;
			if (direction.x != 0f || direction.z != 0f)
				transform.rotation = Quaternion.LookRotation(new Vector3(direction.x, 0f, direction.z));
		}
	}
}
