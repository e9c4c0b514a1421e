/*
 * Runs one networked monster on the client: Update tracks skill cooldowns and then switches on
 * m_ownerShip each frame, so this client either chases and attacks (Target), walks home
 * (Controller), idles and watches for the player (None), or follows another client's decisions
 * (Subcontroller, Subordination). A role change this client wants is first stored in
 * m_tempOwnership with m_bChangeOwnerShip set and sent through InGameController; the reply arrives
 * in SetMonsterOwnership(bool), which applies it or allows a retry. Server hit results are held in
 * AttackReceiveBody and SkillReceivedPlayerBodyList and handed to the hit handler from animation
 * events and projectile coroutines, timed to match the visuals. Init must supply the Mob data,
 * because Update does nothing while m_monster is null.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using ClientCommon;
using ClientCommon.PacketData;

public class CMonsterObject : CObject, IMonsterAnimationEvent
{
	#region Variable

	/// <summary>
	/// True only after SetMonsterType was given 2; with the default type of 1 it is false.
	/// </summary>
	public bool isBoss
	{
		get
		{
			return m_nType == 2;
		}
	}
	
	private int m_nType = 1;

	public void SetMonsterType(int nType)
	{
		m_nType = nType;
	}

	/// <summary>
	/// The role Update acts on each frame. SetMonsterOwnership(bool) fills it from m_tempOwnership,
	/// and several methods here also write it directly without asking the server.
	/// </summary>
	[HideInInspector]
	public Ownership m_ownerShip;

	/// <summary>
	/// The role requested from the server and not yet confirmed; SetMonsterOwnership(true) copies
	/// it into m_ownerShip.
	/// </summary>
	protected Ownership m_tempOwnership;
	/// <summary>
	/// Position captured in Start, used as the walk-home destination. It differs from
	/// m_vcSpawnedPosition, which drives the ActivityRange check and teleports.
	/// </summary>
	private Vector3 m_vc3OriginPos;
	
	/// <summary>
	/// Local player id taken in Start; SetMonsterOwnership(MonsterOwnerType, ...) ignores notices
	/// carrying this id.
	/// </summary>
	private int m_nOwner;
	private int m_nTarget;
	public int m_nSkillId = 0;
	public int SkillCount = 0;

	/// <summary>
	/// Usually the local player's transform; SetUserTarget can point it at another player.
	/// </summary>
	protected Transform		m_trnfOwner;
	/// <summary>
	/// Transform the monster chases or faces. Under the CursedDock location the ownership handlers
	/// leave it unchanged.
	/// </summary>
	protected Transform 	m_trnfTarget;
	protected Transform		m_trnfDebuffEffect;

	protected Transform		m_trnfDamagePos;
	protected Transform 	m_trnfHitEffect;

	private GameUI _gameUI;

	#endregion

	#region Variable
	
	protected float m_fmoveTime;
	/// <summary>
	/// Strength of the hit flash: PlayHitShining sets it to 1 and FixedUpdate fades it to 0.
	/// </summary>
	protected float m_fHitEffectValue;
	
	private InGameController	m_inGameController;
	
	/// <summary>
	/// True while an ownership request waits for its reply, and Update skips the role switch until
	/// SetMonsterOwnership clears it. RemoveObject also sets it, which keeps a dying monster from
	/// acting.
	/// </summary>
	private bool			m_bChangeOwnerShip = false;
	/// <summary>
	/// While true, AttackSequence holds back its next swing, and Update's Target branch neither
	/// chases nor starts a new sequence. Other code sets it through the Attack property.
	/// </summary>
	protected bool			m_bAttack;
	/// <summary>
	/// Set by abnormal state type 4 and cleared when a type 3 or 4 state ends. It blocks the role
	/// switch in Update and ends the AttackSequence loop.
	/// </summary>
	protected bool 			m_bCC;

	protected Mob 	m_mob;
	protected Monster m_monster;

	private PlayerLocation	m_location;
	
	/// <summary>
	/// True while an AttackSequence loop runs; a second start of the coroutine sees it and exits at
	/// once.
	/// </summary>
	protected bool			m_bInAttack;

	/// <summary>
	/// Stays false until AbleUseSkill's random delay after Init has passed. Until then
	/// AttackSequence uses basic attacks only.
	/// </summary>
	protected bool m_bAbleUseSkill;
	/// <summary>
	/// Each entry matches m_monster.MonsterSkillList at the same index: this monster's seconds until
	/// that skill may be used again. Monsters of one monster id share the config's skills.
	/// </summary>
	protected List<float> m_skillRemainCoolTimeList;

	private bool m_bAttackAniPlay;
	#endregion
	
	/// <summary>
	/// Server hit result for the current basic attack. It is held until AttackEvent or a
	/// projectile's arrival delivers it, and is then set to null so it is handled once.
	/// </summary>
	public ClientCommon.ServerEventBody.SEBHeroHitEventBody AttackReceiveBody;

	private List<Material> m_materialList = new List<Material>();

	/// <summary>
	/// Skill hit results waiting to be shown. SkillResultEvent and SkillProjectileCoroutine pick
	/// entries by skill id and remove each one they deliver.
	/// </summary>
	public List<ClientCommon.ServerEventBody.SEBHeroHitEventBody> SkillReceivedPlayerBodyList = new List<ClientCommon.ServerEventBody.SEBHeroHitEventBody>();
	public List<int> SkillHitEffectIndexList = new List<int>();

	/// <summary>
	/// Value SyncHP copies into m_mob.HpBar; 0 means there is nothing to copy.
	/// </summary>
	public int m_nLastHP;

	private Vector3 m_vcTargetPosition;
	/// <summary>
	/// Spawn point given to Init, or the position at Init when all three coordinates were 0. It is
	/// the teleport destination and the centre of the ActivityRange check.
	/// </summary>
	private PDVector3 m_vcSpawnedPosition;
	private float m_fSpawnedRotationY;

	/// <summary>
	/// Set when this client is granted ownership of an InstanceType 11 mob. While it is set,
	/// Controller frames start SearchDeley instead of ReturnPosition, and SearchDeley clears it two
	/// seconds later.
	/// </summary>
	private bool m_bSearchDeley;
	/// <summary>
	/// Seconds a Target-owned InstanceType 11 mob keeps its target before SearchFieldBossTarget
	/// releases it.
	/// </summary>
	private float m_fBossTargetingInterval;

	/// <summary>
	/// Handle to SearchFieldBossTarget so OnDestroy can stop it.
	/// </summary>
	Coroutine saveCoroutine;

	#region 속성
	public long InstanceId {
		get;
		private set;
	}

	/// <summary>
	/// Index into MonsterSkillList of the skill last triggered or cast; SkillSequence passes it to
	/// CMonsterSkillObject.
	/// </summary>
	public int CastingSkillIndex {
		get;
		private set;
	}

	/// <summary>
	/// Finds the object named "GameUI" by name on first read and caches its GameUI component.
	/// </summary>
	private GameUI m_gameUI 
	{
		get
		{
			if(null == _gameUI)
			{
				_gameUI = GameObject.Find ("GameUI").GetComponent<GameUI>();
			}
			
			return _gameUI;
		}
		set
		{
			_gameUI = value;
		}
	}
	#endregion
	#region Properties

	/// <summary>
	/// Falls back to the root position when no "pos_damage" child exists.
	/// </summary>
	public Vector3 DamagePosition {
		get {
			if(null == m_trnfDamagePos)
			{
				return transform.position;
			}
			return m_trnfDamagePos.position;
		}
	}

	public Transform Target {
		get {
			return m_trnfTarget;
		}
	}

	public bool Attack {
		get {
			return m_bAttack;
		}

		set {
			m_bAttack = value;
		}
	}

	public Mob MobData {
		get {
			return m_mob;
		}
	}

	public Ownership OwnerShip
	{
		get
		{
			return m_ownerShip;
		}
	}
	
	public bool AttackAnimationPlay 
	{
		get
		{
			return m_bAttackAniPlay;
		}
		set
		{
			m_bAttackAniPlay = value;
		}
	}

	public PlayerLocation location
	{
		get
		{
			return m_location;
		}
	}
	#endregion
	
	#region Method

	#region 초기화 메소드
	public Vector3 TargetPosition
	{
		get
		{
			return m_vcTargetPosition;
		}
	}

	/// <summary>
	/// Binds the monster to its server Mob and to the config entry with the same MonsterId, then
	/// sets up scale, cooldowns, the nav agent and the spawn point. Scale multiplies the current
	/// localScale, so the prefab's scale is the base it works from.
	/// </summary>
	public void Init(Mob mob, float fSpawnedPositionX = 0f, float fSpawnedPositionY = 0f, float fSpawnedPositionZ = 0f, float fSpawnedRotationY = 0f) {

		m_mob = mob;
		// A matching config entry is required, because m_monster is dereferenced on the next line.
		m_monster = Config.instance.MonsterList.Find(a => a.MonsterId == mob.MonsterId);
		transform.localScale *= m_monster.Scale;

		InstanceId = mob.InstanceId;
		
		if (m_hpText == null && transform.FindChild("HpText") != null) {

			m_hpText = transform.FindChild("HpText").GetComponent<TextMesh>();	
			m_hpText.text = m_mob.Hp.ToString () + "/" + m_mob.MaxHP.ToString ();

		}
		
		// One zeroed slot per configured skill, so every skill starts ready. Only the random
		// AbleUseSkill delay holds off the first cast.
		m_skillRemainCoolTimeList = new List<float>(new float[m_monster.MonsterSkillList.Count]);
		if (m_monster.MonsterSkillList.Count != 0)
		{
			StartCoroutine("AbleUseSkill");
		}
		
		
		
		
		if (null == m_nav) {				
			m_nav = GetComponent<NavMeshAgent>();
		}
		
		if (null == m_ani) {
			m_ani = GetComponent<Animator>();
		}
		
		if (null != m_nav) {
			m_nav.speed = m_mob.MoveSpeed;
			
			// Example: AttackRange 4 gives stoppingDistance 2.7 and a stored AttackRange of 3.5.
			// The agent stops 0.8 inside the range that Update compares against, so it halts
			// within attack range and the attack branch fires. The change is written into the
			// shared Mob object.
			m_nav.stoppingDistance = m_mob.AttackRange - 1.3f;
			m_mob.AttackRange = m_mob.AttackRange - 0.5f;
			// The walk animation speed follows move speed; for example, MoveSpeed 5 gives 1.5.
			m_ani.SetFloat ("speed", m_mob.MoveSpeed * 0.3f);
		}


		// The interval comes from the continent of the selected play character.
		m_fBossTargetingInterval = Config.instance.ContinentList.Find(match => {
			return match.ContinentId == Config.instance.SelectedPlayCharacter.ContinentId;
		}).BossTargetingInterval;

		if (MobData != null)
		{
			if (mob.InstanceType == 11) {
				Debug.Log("MonsterObject Start " + InstanceId + " " + mob.InstanceType);
			}
		}

		// Zero on all three axes means no spawn point was given, so the current position is used.
		// A nonzero value on any axis takes the passed values.
		if (fSpawnedPositionX == 0f && fSpawnedPositionY == 0f && fSpawnedPositionZ == 0f)
		{
			m_vcSpawnedPosition = new PDVector3(transform.position.x, transform.position.y, transform.position.z);
		}
		else
		{
			m_vcSpawnedPosition = new PDVector3(fSpawnedPositionX, fSpawnedPositionY, fSpawnedPositionZ);
		}

		m_fSpawnedRotationY = fSpawnedRotationY;
	}

	/// <summary>
	/// The int overload of Random.Range excludes the upper bound, so skills unlock after 3 to 9
	/// whole seconds.
	/// </summary>
	IEnumerator AbleUseSkill()
	{
		int rand = UnityEngine.Random.Range(3, 10);
		yield return new WaitForSeconds(rand);
		m_bAbleUseSkill = true;
	}

	/// <summary>
	/// Caches the scene links that Update needs. If no player is found it returns early, which also
	/// skips the owner id, the damage anchor, the material list and the boss coroutine.
	/// </summary>
	protected override void Start () {
		base.Start ();
		if(null == _gameUI)
		{
			m_gameUI = GameObject.Find ("GameUI").GetComponent<GameUI>();
		}
		m_vc3OriginPos = this.transform.position;
		
		m_inGameController = InGameController.Inst;

		CPlayerObject player = m_inGameController.FindPlayer();

		if (null == player)
			return;

		m_trnfOwner = player.transform;	

		if ( m_trnfTarget == null )
			m_trnfTarget = m_trnfOwner;
		
		m_nOwner = m_inGameController.PlayerId;

		m_location = InGameController.Inst.Location;

		m_trnfDamagePos = transform.FindChild("pos_damage");
		if(null == m_trnfDamagePos)
		{
			m_trnfDamagePos = this.transform;
		}

		// Renderer.materials gives per-renderer material instances, so the hit flash tints only
		// this monster.
		Renderer[] renderList = GetComponentsInChildren<Renderer>();
		for (int i = 0; i < renderList.Length; i++)
		{
			for (int j = 0; j < renderList[i].materials.Length; j++)
			{
				m_materialList.Add(renderList [i].materials [j]);
			}
		}

		if(null != MobData)
		{
			if(MobData.InstanceType == 11) {
				saveCoroutine = StartCoroutine(SearchFieldBossTarget());
			}
		}
	}

	/// <summary>
	/// Hands pooled effects back before this object goes away, so they aren't destroyed along with
	/// their parent. This is skipped once InGameController is gone.
	/// </summary>
	void OnDestroy() {
		if(InGameController.Inst == null) {
			return ;
		}
		if(m_trnfHitEffect != null) {
			m_trnfHitEffect.SetParent(ResourceContainer.Instance.GameObjectPoolManager.containerTransform);
			m_trnfHitEffect = null;
		}
		if (m_trnfDebuffEffect != null) {
			((InGame)InGameController.Inst.ControlledView).PushObjectInPool(m_trnfDebuffEffect.name, m_trnfDebuffEffect.gameObject);
			m_trnfDebuffEffect = null;
		}

		if (saveCoroutine != null)
		{
			StopCoroutine(saveCoroutine);	
		}
	}
	#endregion

	#region FixedUpdate
	/// <summary>
	/// Hit flash fade. The first step clamps the value from 1 down to 0.5, and it then drops 3 per
	/// second. With a 0.02 s step it reaches 0 after about nine more steps. The last write uses the
	/// value 0, which leaves the tint black.
	/// </summary>
	void FixedUpdate()
	{
		if (m_fHitEffectValue > 0f) {
			m_fHitEffectValue = Mathf.Clamp (m_fHitEffectValue - Time.fixedDeltaTime * 3f, 0f, 0.5f);

			for(int i = 0; i < m_materialList.Count; i++)
			{
				m_materialList [i].SetColor ("_AddedColor", Color.Lerp (Color.black, Color.white, m_fHitEffectValue));
			}
		}
	}
	#endregion

	#region Update

	/// <summary>
	/// Runs only for objects tagged "Mob"; after RemoveObject retags to "Dead", nothing here runs.
	/// </summary>
	void Update() {


		if (CompareTag ("Mob")) {		// Check is Mob
			if (this is CTradeShipObject)
				return;

			if (m_monster == null) {
				return;
			}


			// Cooldowns tick down every frame, even while a role request is pending or crowd
			// control is active, because this comes before those early returns.
			if (m_monster.MonsterSkillList.Count != 0) {
				for (int i = 0; i < m_monster.MonsterSkillList.Count; i++) {
					m_skillRemainCoolTimeList [i] = Mathf.Max (m_skillRemainCoolTimeList [i] - Time.deltaTime, 0f);
				}
			}


			if (m_bChangeOwnerShip || m_bCC) {
				return;
			}

			switch (m_ownerShip) {
			// Idles once the agent has stopped; SearchPlayer may ask to take the Target role.
			case Ownership.None:
				SearchPlayer ();
				if (m_nav.velocity.magnitude <= 0) {
					Running = false;
					m_state = ActorState.Idle;
				}
				break;
			// Another client is walking the monster home. This client still delivers any pending
			// AttackReceiveBody and may request the Target role.
			case Ownership.Subcontroller:
				AttackEvent();
				SearchPlayer ();
				break;
			case Ownership.Controller:
				if(m_bSearchDeley)
				{
					StartCoroutine(SearchDeley());
					return;
				}

				ReturnPosition ();
				break;
			// This client owns the chase. If the owner has died, it switches to Controller and
			// heads home locally, and the rest of this frame still runs. Distances are squared and
			// measured on the XZ plane.
			case Ownership.Target:
				if (m_trnfOwner.CompareTag ("Dead")) {
					Running = true;
					m_ani.ResetTrigger ("attack1");
					m_ownerShip = Ownership.Controller;
					m_nav.SetDestination (m_vc3OriginPos);
				} 
				Vector3 vctmpOwner = new Vector3 (m_trnfTarget.position.x, 0f, m_trnfTarget.position.z);
				Vector3 vctmpTransform = new Vector3 (transform.position.x, 0f, transform.position.z);
				float fVec = (vctmpOwner - vctmpTransform).sqrMagnitude;

				Vector3 vctmpOriginPosition = new Vector3(m_vcSpawnedPosition.x, 0f, m_vcSpawnedPosition.z);
				float fVecOriginPosition = (vctmpOriginPosition - vctmpTransform).sqrMagnitude;

				// An InstanceType 11 mob that strays past ActivityRange from its spawn asks for a
				// teleport on every such frame. For example, range 20 compares against 400.
				if (MobData != null && MobData.InstanceType == 11 && fVecOriginPosition > Mathf.Pow(m_monster.ActivityRange, 2f))
				{
					m_inGameController.SendMonsterTeleport(InstanceId, m_vcSpawnedPosition, m_fSpawnedRotationY);
				}

				// Leash: with VisibilityDistance 10 and MonsterReturnDistance 5, the chase ends
				// beyond 15 units (225 squared), or at any time the player is flying. Return
				// ownership is requested and the result waits for the server's reply.
				if (fVec > Mathf.Pow (m_mob.VisibilityDistance + Config.instance.GameConfig.MonsterReturnDistance, 2f) || Config.instance.SelectedPlayCharacter.IsFlying) {			
					m_tempOwnership = Ownership.Controller;
					Running = true;
					m_ani.ResetTrigger ("attack1");
					
					if (m_inGameController != null) {
						m_inGameController.SendMonsterOwnership (InstanceId, MonsterOwnerType.ControllerReturnSpot);
					}
					m_bChangeOwnerShip = true;
					m_nav.SetDestination (m_vc3OriginPos);
				} else if (fVec > Mathf.Pow (m_mob.AttackRange, 2f) && !m_bAttack) {
					transform.LookAt (m_trnfTarget.position);
					m_nav.SetDestination (m_trnfTarget.position);
					Running = true;
					m_ani.ResetTrigger ("attack1");
					
					StopCoroutine ("AttackSequence");
					m_bInAttack = false;
					
					if (m_fmoveTime + 0.25f < Time.time) {
						if (m_inGameController != null) {
							m_inGameController.SendMonsterMovementEvent (InstanceId, transform.position, transform.eulerAngles.y);
						}
						m_fmoveTime = Time.time;	
					}
				} else {
					// Reached on every in-range frame. The first StartCoroutine runs the body up
					// to its first yield, so it passes the guard. Later starts see m_bInAttack,
					// set here, and exit. Starting by name lets StopCoroutine("AttackSequence")
					// stop it.
					if (!m_bAttack) {
						StartCoroutine ("AttackSequence");
						m_bInAttack = true;
						Running = false;
						m_nav.ResetPath ();
					}
				}
				break;
			// Another client holds the aggro, so this client only turns toward the target, falling
			// back to its own player when the target is missing or dead.
			case Ownership.Subordination:
				if (m_trnfTarget == null || m_trnfTarget.CompareTag ("Dead")) {
					m_trnfTarget = m_trnfOwner;
				}
				transform.LookAt (m_trnfTarget.position);
				break;
			}
		}
	}
	
	/// <summary>
	/// Gives up the Target role the same way the leash does, but without setting a destination; it
	/// does nothing unless the role is Target.
	/// </summary>
	public void ChangeTarget()
	{
		if (m_ownerShip != Ownership.Target)
			return;

		m_tempOwnership = Ownership.Controller;
		Running = true;
		m_ani.ResetTrigger ("attack1");

		if (m_inGameController != null) {
			m_inGameController.SendMonsterOwnership (InstanceId, MonsterOwnerType.ControllerReturnSpot);
		}
		m_bChangeOwnerShip = true;
	}

	/// <summary>
	/// While the mob is Target-owned, waits one interval and then releases the target if more than
	/// one hero is known. Otherwise it checks again next frame. ChangeTarget re-checks the role
	/// after the wait.
	/// </summary>
	public IEnumerator SearchFieldBossTarget()
	{
		while(true)
		{
			if(m_ownerShip == Ownership.Target)
			{
				yield return new WaitForSeconds(m_fBossTargetingInterval);

				if(m_inGameController.heroManager.Count > 1)
				{
					ChangeTarget();
				}
			}
			else
			{
				yield return null;
			}
		}
	}

	public IEnumerator SearchDeley()
	{
		yield return new WaitForSeconds(2f);
		m_bSearchDeley = false;
	}
	#endregion
	#region 플레이어 추적 메소드
	/// <summary>
	/// Asks for the Target role when the player is within VisibilityDistance and not flying.
	/// Clearing m_bSend stops the request from repeating every frame until a reply arrives. For
	/// example, a distance of 8 compares against 64.
	/// </summary>
	void SearchPlayer()
	{
		if (m_trnfOwner == null) {
			if (GameObject.Find ("Player") != null) {
				m_trnfOwner = GameObject.Find ("Player").transform;	

				if (m_trnfTarget == null)
					m_trnfTarget = m_trnfOwner;
			}
		}

		if (m_trnfOwner == null)
			return;
			
		if (!m_trnfOwner.CompareTag ("Player"))
			return;

		Vector3 vctmpOwner = new Vector3 (m_trnfOwner.position.x, 0f, m_trnfOwner.position.z);
		Vector3 vctmpTransform = new Vector3 (transform.position.x, 0f, transform.position.z);
		float fVec = (vctmpOwner - vctmpTransform).sqrMagnitude;
		
		if (fVec < Mathf.Pow (m_mob.VisibilityDistance, 2f) && !Config.instance.SelectedPlayCharacter.IsFlying && m_bSend) {
			m_tempOwnership = Ownership.Target;
			if (m_inGameController != null) {
				m_bSend = false;
				m_inGameController.SendMonsterOwnership(InstanceId, MonsterOwnerType.TargetAttack);
			}
			m_trnfTarget = m_trnfOwner;
			m_bChangeOwnerShip = true;
		}
	}

	/// <summary>
	/// Cleared when a TargetAttack request is sent. It is set again at once on an accepted reply,
	/// or 0.5 s after a refused one.
	/// </summary>
	bool m_bSend = true;
	#endregion 
	#region 원위치로 리턴 메소드
	/// <summary>
	/// Walks home while still watching for the player, and sends movement packets at most once per
	/// second. On arrival it goes straight to None if the target is dead; otherwise it asks the
	/// server for None.
	/// </summary>
	void ReturnPosition()
	{
		SearchPlayer ();
		
		if (m_fmoveTime + 1f < Time.time) {
			if (m_inGameController != null) {
				m_inGameController.SendMonsterMovementEvent(InstanceId, transform.position, transform.eulerAngles.y);
			}
			m_fmoveTime = Time.time;	
		}
		
		if (m_nav.stoppingDistance >= m_nav.remainingDistance) {
			Running = false;
			m_state = ActorState.Idle;


			if(m_trnfTarget.CompareTag("Dead"))
			{
				m_ownerShip = Ownership.None;
			}
			else
			{
				m_tempOwnership = Ownership.None;
				m_bChangeOwnerShip = true;
				
				if (m_inGameController != null) {
					m_inGameController.SendMonsterOwnership(InstanceId, MonsterOwnerType.None);
				}
			}
		} else if(!Running)
		{
			Running = true;
		}
	}
	#endregion
	#region 공격 메소드
	/// <summary>
	/// Attack loop. About once a second, after m_bAttack clears, it casts the lowest-index ready
	/// skill or swings a basic attack. The loop ends when the role leaves Target or crowd control
	/// starts, or leads the monster home when the target dies.
	/// </summary>
	protected IEnumerator AttackSequence() {		
		if (m_bInAttack) {
			yield break;
		}
		while (m_ownerShip == Ownership.Target && !m_bCC) {
			m_bInAttack = true;
			
			yield return new WaitUntil(() => !m_bAttack);	// Wait for send move packet
			
			if (m_trnfTarget.CompareTag ("Dead")) {
				Running = true;
				m_ani.ResetTrigger ("attack1");
				m_nav.SetDestination (m_vc3OriginPos);
				m_ownerShip = Ownership.Controller;
				break;
			} 

			if (EnableSkillIndex().Count != 0 && m_bAbleUseSkill) {

				ResetAllAnimatorParameter();
				Vector3 lookPosition = m_trnfTarget.position;
				lookPosition.y = transform.position.y;
				transform.LookAt (lookPosition);

				// Trigger names are 1-based: index 0 fires "skill1". Casting sets the cooldown
				// from config; for example, CoolTime 8 blocks that index for 8 s while Update
				// ticks it down.
				int nIdx = EnableSkillIndex()[0];
				m_ani.SetTrigger("skill" + (nIdx + 1));
				CastingSkillIndex = nIdx;
				m_skillRemainCoolTimeList[nIdx] = m_monster.MonsterSkillList[nIdx].CoolTime;
					
			} else {
				Vector3 lookPosition = m_trnfTarget.position;
				lookPosition.y = transform.position.y;
				transform.LookAt (lookPosition);
				if (!m_bCC)
					m_ani.SetTrigger ("attack1");
			}
			yield return new WaitForSeconds(1.0f);
		}
		m_bInAttack = false;
		m_bAttack = false;
		yield return null;
	}
	#endregion 
	
	#region 주인, 주인정보 설정 메소드

	/// <summary>
	/// Reply to this client's own ownership request. On acceptance it applies m_tempOwnership,
	/// rebinds the owner to the "Player" object and re-enables requests. On refusal the role is
	/// unchanged and requests resume after 0.5 s.
	/// </summary>
	public void SetMonsterOwnership(bool isSet)
	{
		m_bChangeOwnerShip = false;
		
		if(isSet)
		{
			m_ownerShip = m_tempOwnership;
			
			m_trnfOwner = GameObject.Find ("Player").transform;
			
			if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.CursedDock) { 
				m_trnfTarget = m_trnfOwner;
			}

			m_bSend = true;
			if (MobData != null && MobData.InstanceType == 11)
			{
				m_bSearchDeley = true;
			}
		}
		else
		{
			StartCoroutine(ResetSendFlag());
		}
	}

	IEnumerator ResetSendFlag()
	{
		yield return new WaitForSeconds(0.5f);
		m_bSend = true;	
	}
	/// <summary>
	/// Notices about other clients. ControllerReturnSpot makes this copy Subcontroller, and
	/// TargetAttack makes it Subordination facing that client's transform. None leaves a Target
	/// role in place.
	/// </summary>
	public void SetMonsterOwnership(MonsterOwnerType ownerType, int nOwner, Transform trnfOwner)
	{
		if (nOwner != m_nOwner) {
			switch (ownerType) {
			case MonsterOwnerType.None:
				if(m_ownerShip != Ownership.Target) {
					m_ownerShip = Ownership.None;
				}
				break;
			case MonsterOwnerType.ControllerReturnSpot:
				m_ownerShip = Ownership.Subcontroller;
				break;
			case MonsterOwnerType.TargetAttack:
				m_ownerShip = Ownership.Subordination;
				if(Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.CursedDock)
				{
					m_trnfTarget = trnfOwner;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Moves to the spawn point, height included. No rotation is passed, so the current facing is
	/// kept.
	/// </summary>
	public void SetMonsterTeleport()
	{
		Vector3 targetPosition = new Vector3(m_vcSpawnedPosition.x, m_vcSpawnedPosition.y, m_vcSpawnedPosition.z);
		SetPositionByForce(targetPosition);
	}


	
	/// <summary>
	/// Local reaction to the target dying: it stops attacking and heads home as Controller without
	/// messaging the server.
	/// </summary>
	public void KillHero() 
	{
		if(m_ownerShip == Ownership.Target)
		{
			m_ownerShip = Ownership.Controller;
			StopCoroutine ("AttackSequence");
			m_bInAttack = false;
			m_ani.ResetTrigger("attack1");
			Running = true;
			m_nav.SetDestination (m_vc3OriginPos);
		}
	}


	/// <summary>
	/// Creates a temporary anchor at the monster (AnchorType 1), or at the target, or Range ahead
	/// when there is no target (AnchorType 2). Any other type leaves the anchor at the world
	/// origin. The anchor is destroyed after 3 s, and SkillType 1 gets no CMonsterSkillObject.
	/// </summary>
	public void SkillSequence(MonsterSkill monsterskill) {
		GameObject tempObj = new GameObject();
		if(monsterskill.AnchorType == 1)
		{
			tempObj.transform.position = transform.position;
			tempObj.transform.rotation = transform.rotation;
		}
		else if(monsterskill.AnchorType == 2)
		{
			if(m_trnfTarget != null)
			{
				tempObj.transform.position = m_trnfTarget.position;
			}
			else
			{
				tempObj.transform.position = transform.position + transform.forward * monsterskill.Range;
			}
			tempObj.transform.rotation = transform.rotation;
		}

		Destroy(tempObj, 3.0f);

		if (monsterskill.SkillType == 1) {
			Debug.Log("Server");
			return;
		}

		tempObj.AddComponent<Rigidbody> ().useGravity = false;
		tempObj.AddComponent<CMonsterSkillObject> ().Init (monsterskill, CastingSkillIndex, PlayerLocation.Region, InstanceId);

	}

	/// <summary>
	/// Indices of the skills whose cooldown has reached 0, in ascending order; the list is empty
	/// when none are ready.
	/// </summary>
	protected List<int> EnableSkillIndex()
	{
		List<int> returnList = new List<int>();

		if (m_monster.MonsterSkillList.Count == 0)
		{
			return returnList;
		}
		
		for(int i = 0; i < m_monster.MonsterSkillList.Count; i++)
		{
			if (m_skillRemainCoolTimeList [i] <= 0)
			{
				returnList.Add (i);
			}
		}

		return returnList;
	}

	/// <summary>
	/// Clears every pending trigger so a queued "attack1" can't play after the skill trigger.
	/// </summary>
	protected void ResetAllAnimatorParameter()
	{
		//애니메이션 파라미터 초기화
		for(var i = 0; i < m_ani.parameterCount; i++)
		{
			if(m_ani.parameters[i].type == AnimatorControllerParameterType.Trigger)
			{
				m_ani.ResetTrigger(m_ani.parameters[i].name);
			}
		}
	}

	/// <summary>
	/// Plays a skill the server reports. It sets facing, stores the target point and remembers
	/// m_nSkillId for SkillProjectileCoroutine's config lookup. The trigger fired is always
	/// "skill1".
	/// </summary>
	public override void UpdateSkill(float fRotationY, int nSkillId, Vector3 targetPosition)
	{
		Vector3 rotation = transform.eulerAngles;
		rotation.y = fRotationY;
		transform.eulerAngles = rotation;

		if(m_ani == null)
		{
			m_ani = GetComponent<Animator>();
		}
		m_vcTargetPosition = targetPosition;
		m_nSkillId = nSkillId;
		Running = false;
		m_state = ActorState.Attack;
		m_ani.SetTrigger("skill1");
	}
	#endregion 
	#region 캐릭터 비주얼롸 소리 설정 메소드
	public void PlayHitShining()
	{
		m_fHitEffectValue = 1f;
	}

	/// <summary>
	/// Death handling. It resets the flash tint, blocks the role logic, stops attacking and retags
	/// to "Dead", which ends Update. It plays the "dead" animation, disables the agent, returns
	/// pooled effects and destroys the object after 2 s.
	/// </summary>
	public override void RemoveObject()
	{
		for(int i = 0; i < m_materialList.Count; i++)
		{
			m_materialList [i].SetColor ("_AddedColor", Color.black);
		}
		
		m_ownerShip = Ownership.None;
		m_bChangeOwnerShip = true;

		StopCoroutine ("AttackSequence");
		
		Destroy (gameObject, 2f);
		tag = "Dead";
		gameObject.layer = LayerMask.NameToLayer ("Default");
		
		if (m_ani == null) {
			m_ani = GetComponent<Animator>();
			m_nav = GetComponent<NavMeshAgent>();
		}

		if (null != m_ani) {
			Running = false;
			m_ani.ResetTrigger("attack1");
			m_ani.SetTrigger ("dead");
		}
		if (null != m_nav) {
			m_nav.ResetPath ();
			m_nav.enabled = false;
		}
		

		if(null != m_trnfHitEffect) {
			m_trnfHitEffect.SetParent(ResourceContainer.Instance.GameObjectPoolManager.containerTransform);
			m_trnfHitEffect = null;
		}
		if (null != m_trnfDebuffEffect) {
			((InGame)InGameController.Inst.ControlledView).PushObjectInPool(m_trnfDebuffEffect.name, m_trnfDebuffEffect.gameObject);
			m_trnfDebuffEffect = null;
		}
	}
	
	/// <summary>
	/// Silent while the loading screen is up. Unity's overloaded null check makes this != null
	/// false for a destroyed object.
	/// </summary>
	public override void PlayDeadSound() {
		if(null == m_gameUI)
		{
			return;
		}
		
		if(null == m_gameUI.LoadingCtrl)
		{
			return;
		}
		
		if(m_gameUI.LoadingCtrl.IsLoadingActiveSelf)
		{
			return;
		}

		if (this != null )
			SoundController.Instance.PlayMonsterSoundFalloff ("sound_mon_die_default", transform.position, 0.5f);
	}
	#endregion
	#region 몬스터 데미지 처리 메소드

	public override void AddDamage(int nDmg, int nCharIdx = 0, int nWeaponIdx = 0) {
		// Not use
	}
	/// <summary>
	/// Adds the amount as given, negative values included; zero is skipped.
	/// </summary>
	public override void AddHp(int nHeal) {
		if (0 != nHeal) {
			m_mob.Hp += nHeal;
		}
	}
	
	/// <summary>
	/// Subtracts without clamping, so Hp can go below zero.
	/// </summary>
	public override void AddSkillDamage(int nDmg) {
		if (null != m_mob)
			m_mob.Hp -= nDmg;
	}
	#endregion 
	#region 상태이상 추가 삭제 메소드

	/// <summary>
	/// Records the state by instance id for later removal and shows its effect. Only one debuff
	/// effect is kept; the old one goes back to the pool first. Type 3 is only recorded, and type 4
	/// stops and stuns the monster.
	/// </summary>
	public override void AddAbnormalState(AbnormalState abnormalState, long lnAbnormalStateInstanceId, int nSkillLevel, int nSkillId, int attackerid = 0) {
		AbnormalStateInstance tempData = new AbnormalStateInstance ();
		tempData.abnormalStateInstance = abnormalState;
		tempData.AbnormalStateInstanceId = lnAbnormalStateInstanceId;
		
		m_listAbnormalState.Add (tempData);

		if (m_nav == null) {
			m_nav = GetComponent<NavMeshAgent>();
		}
		if (m_ani == null) {
			m_ani = GetComponent<Animator>();
		}
		
		switch (abnormalState.Type) {
		case 1:
			if (null != m_trnfDebuffEffect) {
				((InGame)InGameController.Inst.ControlledView).PushObjectInPool(m_trnfDebuffEffect.name, m_trnfDebuffEffect.gameObject);
			}
			// For example, type 1 from skill 7 looks for "mflyff_debuff_1_Skill07" and falls back
			// to "mflyff_debuff_1".
			m_trnfDebuffEffect = ((InGame)InGameController.Inst.ControlledView).PlayCommonEffect ("mflyff_debuff_" + abnormalState.Type + "_Skill" + nSkillId.ToString("00"), transform.position, Quaternion.identity, 0f);

			if (null == m_trnfDebuffEffect) {
				m_trnfDebuffEffect = ((InGame)InGameController.Inst.ControlledView).PlayCommonEffect ("mflyff_debuff_" + abnormalState.Type, transform.position, Quaternion.identity, 0f);
			}
			m_trnfDebuffEffect.SetParent (transform);
			m_nav.speed = m_mob.MoveSpeed;
			break;
		case 3:
			break;
		case 4:
			if (null != m_trnfDebuffEffect) {
				((InGame)InGameController.Inst.ControlledView).PushObjectInPool(m_trnfDebuffEffect.name, m_trnfDebuffEffect.gameObject);
			}
			if (transform.FindChild ("pos_top") == null)
				return;
			m_trnfDebuffEffect = ((InGame)InGameController.Inst.ControlledView).PlayCommonEffect("mflyff_debuff_4", transform.FindChild ("pos_top").position, Quaternion.identity, 0f);
			m_trnfDebuffEffect.SetParent (transform);

			m_ani.ResetTrigger ("attack1");
			m_ani.SetTrigger ("idle");
			Running = false;
			m_state = ActorState.Idle;
			m_bCC = true;

			break;
		case 5:
		case 6:
		case 7:
			if (null != m_trnfDebuffEffect) {
				((InGame)InGameController.Inst.ControlledView).PushObjectInPool(m_trnfDebuffEffect.name, m_trnfDebuffEffect.gameObject);
			}
			m_trnfDebuffEffect = ((InGame)InGameController.Inst.ControlledView).PlayCommonEffect ("mflyff_debuff_" + abnormalState.Type, transform.position, Quaternion.identity, 0f);
			m_trnfDebuffEffect.SetParent (transform);
			break;
		}
	}
	
	/// <summary>
	/// With a server event body, the body's instance id and move speed are used and the parameter
	/// is ignored; without one, the parameter and a speed of 3 are used. Any removal pools the
	/// single debuff effect.
	/// </summary>
	public override void RemoveAbnormalState(long lnAbnormalStateInstanceId, object body = null) {
		ClientCommon.ServerEventBody.SEBMonsterAbnormalStateFinishedEventBody data = body as ClientCommon.ServerEventBody.SEBMonsterAbnormalStateFinishedEventBody;	
		AbnormalStateInstance tempData;
		float newSpeed = 0f;
		
		if (body != null) {
			tempData = m_listAbnormalState.Find (a => a.AbnormalStateInstanceId == data.abnormalStateInstanceId);
			newSpeed = data.moveSpeed;
		} else {
			tempData = m_listAbnormalState.Find (a => a.AbnormalStateInstanceId == lnAbnormalStateInstanceId);
			newSpeed = 3f;
		}


		if (tempData != null) {
			m_listAbnormalState.Remove (tempData);
			if(null != m_trnfDebuffEffect) {
				((InGame)InGameController.Inst.ControlledView).PushObjectInPool(m_trnfDebuffEffect.name, m_trnfDebuffEffect.gameObject);
				m_trnfDebuffEffect = null;
			}
			switch (tempData.abnormalStateInstance.Type) {
			case 1:
				m_nav.speed = newSpeed;
				break;
			case 3:
			case 4:
				m_bCC = false;
				break;
			}
		}
	}
	#endregion 
	#region 몬스터 사망 딜레이 메소드
	/// <summary>
	/// Delays RemoveObject by 0.5 s through Invoke by name.
	/// </summary>
	public void ReserveDead()
	{
		Invoke("RemoveObject", 0.5f);
	}
	#endregion

	#region Animation Event
	/// <summary>
	/// For example, MonsterCharacterId 12 plays "sound_mon_0012_attack_cast".
	/// </summary>
	public void AttackCastingEvent() {
		if (m_gameUI.LoadingCtrl.IsLoadingActiveSelf) {
			return;
		}
		SoundController.Instance.PlayMonsterSoundFalloff (
			"sound_mon_" + m_monster.MonsterCharacterId.ToString ("0000") + "_attack_cast",
			transform.position, 0.8f );
	}

	/// <summary>
	/// Hit-frame event that hands the held basic attack result to the CursedDock handler or to
	/// InGameController, then clears it. Update's Subcontroller branch also calls it every frame.
	/// </summary>
	public void AttackEvent()
	{
		if (null != AttackReceiveBody)
		{
			if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.CursedDock)
			{
				CursedDockController.Inst.HandlePlayerHitResult(AttackReceiveBody);
			}
			else if (m_inGameController != null)
			{
				m_inGameController.HandlePlayerHitResult(AttackReceiveBody);		
			}
			AttackReceiveBody = null;
		}
	}

	public void AttackProjectileEvent() {

		StartCoroutine(AttackProjectileCoroutine(0));
	}
	
	public void AttackEffectEvent(int nIdx) {
		Transform trnfEff = ((InGame)InGameController.Inst.ControlledView).PlayMonsterAttackEffect(m_mob.MonsterCharacterId,nIdx + 1, transform.position, transform.rotation, 3f);
	}

	public void DeadEffectEvent()
	{
		Transform trnfEff = ((InGame)InGameController.Inst.ControlledView).PlayMonsterDeadEffect(m_mob.MonsterCharacterId, 1, transform.position, transform.rotation, 3f);
	}
	
	/// <summary>
	/// Only an index above 0 updates CastingSkillIndex and plays a cast effect (index + 1). The
	/// sound is always the "skill01_cast" clip.
	/// </summary>
	public void SkillCastingEffectEvent(int nIdx) {
		if (nIdx > 0) {
			CastingSkillIndex = nIdx;

			Transform trnfEff = ((InGame)InGameController.Inst.ControlledView).PlayMonsterCastEffect(m_mob.MonsterCharacterId,nIdx + 1, transform.position, transform.rotation, 3f);
		}

		SoundController.Instance.PlayMonsterSoundFalloff ("sound_mon_" + m_monster.MonsterCharacterId.ToString ("0000") + "_skill01_cast", transform.position, 1f);
	
	}
	
	/// <summary>
	/// Starts timed hit delivery, plays the skill effect at the monster, and turns
	/// ParticleRotationY children to the monster's yaw.
	/// </summary>
	public void SkillEffectEvent( int nIdx) {
		MonsterSkill monsterskill = m_monster.MonsterSkillList[nIdx];

		StartCoroutine (SkillResultEvent (nIdx));
		Transform trnfEff = ((InGame)InGameController.Inst.ControlledView).PlayMonsterSkillEffect(m_mob.MonsterCharacterId, nIdx + 1, transform.position, transform.rotation, 3f);
		
		ParticleRotationY[] components = trnfEff.GetComponentsInChildren<ParticleRotationY>();
		for (int i = 0; i < components.Length; i++)
		{
			components[i].SetRotationY(transform.eulerAngles.y);	
		}
		
		SoundController.Instance.PlayMonsterSoundFalloff ("sound_mon_" + m_monster.MonsterCharacterId.ToString ("0000") + "_skill01_hit", transform.position, 1f);
	}

	public void SkillTargetEffectEvent (int nIdx)
	{
		MonsterSkill monsterskill = m_monster.MonsterSkillList [nIdx];
		
		StartCoroutine (SkillResultEvent (nIdx));
		Debug.Log ("Target : " + m_trnfTarget.name);
		Transform trnfEff = ((InGame)InGameController.Inst.ControlledView).PlayMonsterSkillEffect (m_mob.MonsterCharacterId, nIdx + 1, m_trnfTarget.transform.position, m_trnfTarget.transform.rotation, 3f);

		SoundController.Instance.PlayMonsterSoundFalloff ("sound_mon_" + m_monster.MonsterCharacterId.ToString ("0000") + "_skill01_hit", transform.position, 1f);

	}

	/// <summary>
	/// Hit effects are numbered from 1, so index 0 plays effect 1.
	/// </summary>
	public void SkillHitEvent (int nIdx)
	{
		Transform trnfEff = ((InGame)InGameController.Inst.ControlledView).PlayMonsterHitEffect (m_mob.MonsterCharacterId, nIdx + 1, m_trnfTarget.transform.position, m_trnfTarget.transform.rotation, 3f);
	}
	
	/// <summary>
	/// Delivers the stored results for m_monster.MonsterSkillId in up to HitCount waves spaced
	/// Duration / HitCount apart. A wave delivers entries until the first entry's hero id comes up
	/// again. Example: HitCount 3, Duration 1.5, heroes A,B,A,B,A,B gives A,B now, A,B after 0.5 s
	/// and A,B after 1 s. When Duration is not positive, it ends after the first wave, and
	/// leftovers after the last wave are delivered at once.
	/// </summary>
	IEnumerator SkillResultEvent( int nIdx) {
		MonsterSkill monsterSkill = m_monster.MonsterSkill;
		List<ClientCommon.ServerEventBody.SEBHeroHitEventBody> bodys = new List<ClientCommon.ServerEventBody.SEBHeroHitEventBody>();
		
		bodys = SkillReceivedPlayerBodyList.FindAll(
			sr => sr.hitResult.skillId == m_monster.MonsterSkillId
			);
		int standardId = -1;

		for (int i = 0; i < monsterSkill.HitCount; i++)
		{
			while (bodys.Count > 0 && bodys[0].accountHeroId != standardId)
			{
				
				if (standardId == -1)
				{
					standardId = bodys[0].accountHeroId;
				}
				
				InGameController.Inst.HandlePlayerHitResult(bodys[0]);
				SkillReceivedPlayerBodyList.Remove(bodys[0]);
				bodys.RemoveAt(0);
			}
			if (bodys.Count <= 0)
				break;
			
			standardId = -1;
			if ( monsterSkill.Duration > 0 )
				yield return new WaitForSeconds ((float)monsterSkill.Duration / monsterSkill.HitCount);
			else
				yield break;
		}
		while (bodys.Count > 0)
		{
			InGameController.Inst.HandlePlayerHitResult(bodys[0]);
			SkillReceivedPlayerBodyList.Remove(bodys[0]);
			bodys.RemoveAt(0);
		}
	}
	

	public void SkillProjectileEvent(int nIdx) {
		StartCoroutine(SkillProjectileCoroutine(nIdx));
	}
	
	/// <summary>
	/// Flies a basic attack toward the raycast hit. The flight time is distance / FixedSpeed; for
	/// example, 12 units at 20 gives 0.6 s, after which the held result is delivered. If the effect
	/// fails to spawn, the result is delivered at once. The PlayerPrefs flag set to 1 turns the
	/// effect off.
	/// </summary>
	public IEnumerator AttackProjectileCoroutine(int nIdx) {
		bool bLoadingEffect = false;
		if (PlayerPrefs.GetInt ("NotLoadingEffectId") == 1)
		{
			bLoadingEffect = false;
		}
		else
		{
			bLoadingEffect = true;
		}

		Transform trnfEff = null;
		CProjectileEffect projectile = null;
		
		if(bLoadingEffect)
		{
			trnfEff = ((InGame)InGameController.Inst.ControlledView).PlayMonsterAttackBulletEffect(m_mob.MonsterCharacterId, nIdx + 1, transform.position, transform.rotation, 3f);
			
			if (null == trnfEff)
			{
				m_inGameController.HandlePlayerHitResult(AttackReceiveBody);
				AttackReceiveBody = null;
				yield break;
			}
			
			projectile = trnfEff.GetComponent<CProjectileEffect>();
		}

		float targetDistance = m_mob.AttackRange;
		RaycastHit hit = GetProjectileHit(targetDistance);
		Debug.Log("AttackProjectile " + hit.collider);
		if (hit.collider != null)
		{
			// The ray starts 1 unit up, so the point is moved 1 unit down to the ground height of
			// the origin.
			Vector3 hitPoint = hit.point + Vector3.down;
			float time = Vector3.Distance(transform.position, hitPoint) / CProjectileEffect.FixedSpeed;
			if(bLoadingEffect)
			{
				projectile.Init(hitPoint, time);
			}
			
			yield return new WaitForSeconds(time);

			if (null != AttackReceiveBody)
			{
				m_inGameController.HandlePlayerHitResult(AttackReceiveBody);
				AttackReceiveBody = null;
			}
		}
	}
	
	/// <summary>
	/// Projectile skill. With effects off, or when no effect spawns, it ends without delivering.
	/// The config is found by m_nSkillId from UpdateSkill, and the parameter only selects the hit
	/// effect. At most one result per hero is delivered and removed.
	/// </summary>
	public IEnumerator SkillProjectileCoroutine(int nSkillId) {
		bool bLoadingEffect = false;
		if (PlayerPrefs.GetInt ("NotLoadingEffectId") == 1)
		{
			bLoadingEffect = false;
		}
		else
		{
			bLoadingEffect = true;
		}

		if (bLoadingEffect == false)
		{
				Debug.Log ("Not Load Effect :: Not Load Effect:: Not Load Effect:: Not Load Effect");
		}

		Transform trnfEff = null;
		CProjectileEffect projectile = null;
		
		if(bLoadingEffect)
		{
			trnfEff = ((InGame)InGameController.Inst.ControlledView).PlayMonsterBulletEffect(m_mob.MonsterCharacterId, 1, transform.position, transform.rotation, 3f);
			
			if (null == trnfEff)
			{
				yield break;
			}
			
			projectile = trnfEff.GetComponent<CProjectileEffect>();
		}

		if (null == trnfEff || null == projectile)
		{
			yield break;
		}
		
		MonsterSkill skill = null;
		skill = m_monster.MonsterSkillList.Find( ms => ms.MonsterSkillId == m_nSkillId);

		if (skill == null)
		{
			yield break;
		}
		
		RaycastHit hit = GetProjectileHit( skill.ProjectileRange );
		
		if (hit.collider != null) {
			Vector3 hitPoint = hit.point + Vector3.down;
			float time = Vector3.Distance(transform.position, hitPoint) / CProjectileEffect.FixedSpeed;
			if(bLoadingEffect)
				projectile.Init(hitPoint, time);
			
			yield return new WaitForSeconds(time);

			List<ClientCommon.ServerEventBody.SEBHeroHitEventBody> receiveBody = new List<ClientCommon.ServerEventBody.SEBHeroHitEventBody>();
			List<int> nAccountHeroIdList = new List<int>();
			
			receiveBody = SkillReceivedPlayerBodyList.FindAll(
				a => a.hitResult.skillId == skill.MonsterSkillId
				);

			Debug.Log("투사체 스킬 맞은 영웅들 확인");
			for (int i = 0; i < receiveBody.Count; i++)
			{
				Debug.Log("HeroId : " + receiveBody[i].accountHeroId);
			}

			for (int i = 0; i < receiveBody.Count; i++)
			{
				if (!nAccountHeroIdList.Contains(receiveBody[i].accountHeroId))
				{
					nAccountHeroIdList.Add(receiveBody[i].accountHeroId);					
					InGameController.Inst.HandlePlayerHitResult(receiveBody[i]);
					SkillReceivedPlayerBodyList.Remove(receiveBody[i]);
				}				
			}

			if(bLoadingEffect)
				((InGame)InGameController.Inst.ControlledView).PlayMonsterBulletHitEffect(m_monster.MonsterId, nSkillId, hitPoint, m_trnfTarget.transform.rotation, 3f);
		}
		
		yield return null;
	}

	/// <summary>
	/// Aims at the hero named in AttackReceiveBody if known, else at Target, and uses the forward
	/// direction when Target is null. It casts against the Player and User layers up to FixedSpeed
	/// times the given distance. On a miss the returned hit has a null collider.
	/// </summary>
	private RaycastHit GetProjectileHit(float distance) {
		Vector3 toTargetVector = new Vector3 ();
		Vector3 targetVector = Vector3.zero;
		if (AttackReceiveBody != null && m_inGameController.heroManager.ContainsKey (AttackReceiveBody.accountHeroId)) {
			targetVector = m_inGameController.heroManager [AttackReceiveBody.accountHeroId].transform.position;
		} else if (Target != null) {
			targetVector = Target.transform.position;
		}
		
		if (Target != null) {
			toTargetVector = (targetVector - transform.position).normalized;
		} else {
			toTargetVector = transform.forward;
		}

		Ray ray = new Ray(transform.position + Vector3.up, toTargetVector);
		RaycastHit hit = new RaycastHit();

		Physics.Raycast (ray, out hit, CProjectileEffect.FixedSpeed * distance, 1 << LayerMask.NameToLayer ("Player") | 1 << LayerMask.NameToLayer ("User"));

		Debug.DrawRay(ray.origin, ray.direction * (hit.collider != null ? Vector3.Distance(ray.origin, hit.point) :distance), Color.red, CProjectileEffect.MaxLifeTime);

		return hit;
	}


	#endregion

	/// <summary>
	/// Points this monster at another living player and makes it follow that player as
	/// Subordination.
	/// </summary>
	public void SetUserTarget(CPlayerObject obj)
	{
		if (null == obj || obj.AccountHeroData.Hp == 0)
			return;
					
		long userId = -1;
		Int64.TryParse (obj.transform.name , out userId);
		if (userId == -1)
		{
			return;
		}
		
		m_trnfOwner = obj.transform;
		m_trnfTarget = obj.transform;
		m_ownerShip = Ownership.Subordination;	
	}
	#region 몬스터 강제 이동 제어 메소드
	/// <summary>
	/// A rotation of -1 keeps the current yaw. ResetPath is called only on an active agent, which
	/// Unity requires.
	/// </summary>
	public override void SetPositionByForce(Vector3 position, float fRotationY = -1f)
	{
		if (null == m_nav) {
			this.transform.position = position;
		} else {
			Running = false;
			m_state = ActorState.Idle;
							
			if (m_nav.isActiveAndEnabled)
			{
				m_nav.ResetPath ();
			}
			
			this.transform.position = position;
			if (fRotationY != -1f)
			{
				Vector3 position2 = transform.eulerAngles;
				position2.y = fRotationY;
				transform.eulerAngles = position2;
			}
		}
	}

	public override bool SetDestination(Vector3 position)
	{
		m_nav.SetDestination (position);
		
		return m_nav.hasPath;
	}
	
	/// <summary>
	/// Example: m_nLastHP 350 with HpBar 400 sets HpBar to 350.
	/// </summary>
	public void SyncHP()
	{
		if(m_nLastHP == 0 ) return;
		if(m_nLastHP != m_mob.HpBar)
		{
			m_mob.HpBar =  m_nLastHP;
		}
	}
	#endregion

	#endregion
}
