/*
 * Moves a gold dungeon monster along the navmesh toward a configured goal, reports its position to
 * the dungeon controller about once a second, and carries a pocket model bound to its own
 * skeleton. Start needs a GoldDungeonView in the scene, because the controller is taken from it.
 * Touching a Portal trigger stops the monster and sends a run-away command. The controller answers
 * by calling ArriveObject, which destroys the monster and hands its effects back to pools.
 */
using ClientCommon;
using UnityEngine;

public class CGoldDungeonMonsterObject : CMonsterObject
{
	private Vector3 m_vcGoalPosition;
	private GameObject m_objPocket;
	private GameObject m_objPocketMesh;
	private GoldDungeonController m_goldDungeon;
	private GoldDungeonMonsterState m_goldDungeonMonsterstate;

	protected override void Start()
	{
		base.Start();

		m_vcGoalPosition = new Vector3(
			Config.instance.GoldDungeonList[0].TargetXPosition,
			Config.instance.GoldDungeonList[0].TargetYPosition,
			Config.instance.GoldDungeonList[0].TargetZPosition
			);

		m_nav.SetDestination(m_vcGoalPosition);

		m_goldDungeon = (GoldDungeonController)FindObjectOfType<GoldDungeonView>().Controller;
		m_goldDungeonMonsterstate = GoldDungeonMonsterState.Move;

		// Ownership is reported as Controlled before Update sends any movement reports.
		m_goldDungeon.SendMonsterOwnership(InstanceId, MonsterOwnerType.Controlled);

		m_nav.speed = m_mob.MoveSpeed;
		Running = false;

		m_ani.SetTrigger("dig");
		m_ani.SetTrigger("take");

		m_objPocket = Resources.Load("Mob/@mob_1001_pocket_blue") as GameObject;
		m_objPocket = Instantiate(m_objPocket, transform.position, transform.rotation) as GameObject;
		var thisRenderer = m_objPocket.GetComponentInChildren<SkinnedMeshRenderer>();
		m_objPocket.tag = "Mob";
		m_objPocket.layer = LayerMask.NameToLayer("Mob");

		var pocketBlueTransform = m_objPocket.transform.Find("Pocket_Blue");

		pocketBlueTransform.tag = "Mob";
		pocketBlueTransform.gameObject.layer = LayerMask.NameToLayer("Mob");

		// The instantiated pocket becomes a child of this monster, and its skin is rebound to this
		// monster's bones.
		m_objPocketMesh = ProcessBonedObject(thisRenderer, m_objPocket.gameObject);
	}

	void Update()
	{
		// Reports are throttled: if the last report was at 10.0 seconds, the next one goes out
		// once Time.time passes 11.0. No reports are sent while the state is anything other than
		// Move.
		if (m_goldDungeonMonsterstate == GoldDungeonMonsterState.Move && m_fmoveTime + 1.0f < Time.time && m_goldDungeon != null)
		{
			m_goldDungeon.SendMonsterMovementEvent(InstanceId, transform.position, transform.eulerAngles.y);
			((InGame)m_goldDungeon.ControlledView).UpdateMonsterPosition(transform.position, InstanceId);
			m_objPocket.transform.position = transform.position;

			m_fmoveTime = Time.time;
		}
	}

	private GameObject ProcessBonedObject(SkinnedMeshRenderer ThisRenderer, GameObject pocket)
	{
		if (ThisRenderer == null)
		{
			Debug.Log("NULL : " + gameObject.name);
		}

		GameObject newObj = pocket;
		newObj.transform.parent = this.transform;

		// add skinned mesh renderer
		SkinnedMeshRenderer newRen = newObj.AddComponent<SkinnedMeshRenderer>();

		// find new bone
		Transform[] boneTransforms = new Transform[ThisRenderer.bones.Length];
		// Each source bone is matched by name in this monster's hierarchy, and a name with no
		// match leaves a null entry.
		for (int i = 0; i < ThisRenderer.bones.Length; i++)
		{
			boneTransforms[i] = FindChildByName(ThisRenderer.bones[i].name, transform);
		}

		// assign to new object
		newRen.bones = boneTransforms;
		newRen.sharedMesh = ThisRenderer.sharedMesh;
		newRen.materials = ThisRenderer.materials;
		newRen.transform.position = ThisRenderer.transform.position;
		newRen.localBounds = ThisRenderer.localBounds;
		newRen.rootBone = ThisRenderer.rootBone;

		return newObj;
	}

	/// <summary>
	/// This is a depth-first search that checks the node itself before its children and returns the
	/// first match, or null when none is found.
	/// </summary>
	private Transform FindChildByName(string ThisName, Transform ThisGObj)
	{
		if (ThisGObj.name.Equals(ThisName))
		{
			return ThisGObj.transform;
		}

		for (int i = 0; i < ThisGObj.childCount; i++)
		{
			Transform result = FindChildByName(ThisName, ThisGObj.GetChild(i));

			if (result != null)
			{
				return result;
			}
		}

		return null;
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Portal"))
		{
			// A dead monster touching the portal sends nothing.
			if (m_bDead)
			{
				return;
			}

			m_nav.ResetPath();
			Running = false;
			m_goldDungeon.SendGoldDungeonMonsterRunAwayCommand(InstanceId);
		}
	}


	public void ArriveObject()
	{
		m_ownerShip = Ownership.None;
		// Unity defers Destroy to the end of the frame, so the cleanup below still runs on this
		// object.
		Destroy(gameObject);
		tag = "Dead";

		if (m_ani == null)
		{
			m_ani = GetComponent<Animator>();
			m_nav = GetComponent<NavMeshAgent>();
		}

		if (m_trnfDebuffEffect != null)
		{
			((InGame)InGameController.Inst.ControlledView).PushObjectInPool(m_trnfDebuffEffect.name, m_trnfDebuffEffect.gameObject);
		}

		if (m_trnfHitEffect != null)
		{
			// Reparenting to the pool container keeps the hit effect from being destroyed along
			// with the monster.
			m_trnfHitEffect.SetParent(ResourceContainer.Instance.GameObjectPoolManager.containerTransform);
			m_trnfHitEffect = null;
		}
	}
}
