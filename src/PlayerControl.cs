/*
 * Drives the local player's character: joystick movement, the attack and skill buttons, an
 * auto-battle loop, NavMeshAgent auto-move, auto main, daily and suppression quests, mine digging
 * and smoke collecting, pet riding, flying and portal entry. Start wires the UI buttons and the
 * auto toggle to OnAttackEvent, OnSkillEvent and AutoBattle. Each frame Update then picks one of
 * AutoMove, CheckAutoQuest, a teleport-triggered AutoBattle or ManualMove. While m_bAuto holds, a
 * coroutine calls OnAutoBattle every 0.1 s, and buttons, auto battle and quest coroutines all end
 * in OnAttack, OnSkill or AutoMoveTarget. The target fields m_trnfTarget, m_monsterObject and
 * m_targetPlayer, together with m_bOpenTargetHp, are shared by almost every path. StopAuto is the
 * common reset for auto flags, target, coroutines and quest UI, and movement is reported to the
 * server through InGameController.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Unity calls Start, Update, OnTriggerEnter, OnTriggerExit and OnDestroy on this component by
/// name, and Invoke and the string forms of StartCoroutine and StopCoroutine below also find
/// members by name, so renaming those members silently breaks the calls.
/// </summary>
public class PlayerControl : MonoBehaviour, IAnimationEventControl
{
    private const float kWaitQuestTime = 0.5f;

    /// <summary>
    /// Current attack or skill target. Update clears it once the target's tag becomes "Dead", and
    /// StopAuto, ManualMove and the death setter also clear it; most code reads it without any
    /// other lifetime guarantee.
    /// </summary>
    private Transform m_trnfTarget;
    /// <summary>
    /// Resolved component of the current target: when the target has a CMonsterObject it is kept
    /// here, otherwise the CPlayerObject is kept in m_targetPlayer; Target prefers the monster.
    /// </summary>
    private CMonsterObject m_monsterObject;
    private CPlayerObject m_targetPlayer;

    /// <summary>
    /// Search radius for auto-battle target finding. AutoBattle and MoveQuestMonster set it from
    /// the range type (0 and 2 give 100, 1 gives 15), and with range type 0 OnAutoBattle overwrites
    /// it with the chosen skill's cast range or the attack range. It is squared before it reaches
    /// FindTarget, but AutoFindPath uses it unsquared as a sphere radius.
    /// </summary>
    private int m_nTargetDistance;
    /// <summary>
    /// Copy of the "AutoBattleRangeId" preference taken when auto battle starts; MoveQuestMonster
    /// reuses it, so until AutoBattle first runs it stays at 2 (distance 100).
    /// </summary>
    private int m_nAutoBattleRangeType = 2;

    /// <summary>
    /// Position where auto battle was switched on; FindTarget searches around it instead of the
    /// current position while auto battle runs with a range id other than 2.
    /// </summary>
    private Vector3 m_vcStartAutoBattlePosition;

    /// <summary>
    /// Recomputed by OnAutoBattle from the "MaintainAutoBattleId" preference. While true, StopAuto
    /// leaves the toggle, HUD and m_bAttackButton alone, and StopManualMove uses it to restart auto
    /// battle once.
    /// </summary>
    public bool m_bAutoBattle = false;

    /// <summary>
    /// Set when the player presses attack or a skill. While set, OnAutoBattle does nothing and
    /// ManualMove ignores the joystick; StopAuto (only when m_bAutoBattle is false), a rejected
    /// OnSkill and HeroRevive clear it.
    /// </summary>
    public bool m_bAttackButton = false;

    // set up false when start trainning ground
    public bool m_bAutoSkill = true;
    public bool m_bAutoAttack = true;

    /// <summary>
    /// NPC whose talk trigger the player is standing in; only set when that NPC reports
    /// QuestComplete, and cleared on leaving any NpcTalk trigger.
    /// </summary>
    private NPCControl m_npcControl;

    private bool m_bInCC;
    private bool m_bIsDead;

    /// <summary>
    /// True while auto battle runs; AutoBattleCoroutine loops on it and Update skips manual
    /// movement and quest checks while it holds.
    /// </summary>
    public bool m_bAuto = false;
    /// <summary>
    /// True while the NavMeshAgent follows an auto-move path; Update then calls AutoMove each frame
    /// instead of any other movement code.
    /// </summary>
    public bool m_bAutoMove = false;
    /// <summary>
    /// Set when a skill animation is triggered. OnSkill refuses a second cast and OnAutoBattle
    /// waits while it is set; the Attack setter, StopAuto and AutoMove clear it.
    /// </summary>
    public bool m_bUseSkill = false;
    /// <summary>
    /// Backing flag of the Attack property; while true, auto battle, auto move, quest checks,
    /// riding and new skills all wait.
    /// </summary>
    public bool m_bAttack = false;
    /// <summary>
    /// Holds the HeroSkillId (not the slot id) of the skill OnSkill last started; SkillSequence
    /// looks the skill up by it, so it must be set before that call.
    /// </summary>
    public int CastingSkillIndex { get; private set; }
    /// <summary>
    /// Marks that a target-search coroutine is running, so AutoMove starts at most one;
    /// MoveQuestMonster and CheckAutoQuest clear it when they stop or restart the search.
    /// </summary>
    public bool m_bAutoFindTarget = false;

    private bool m_bInDialogue = false;

    /// <summary>
    /// gameUI.IsMovable as seen in the previous Update; a change in either direction makes Update
    /// call StopAuto.
    /// </summary>
    private bool m_bTempMovable = true;

    /// <summary>
    /// Buff-active flags set by UseBuffSkill and cleared by ResetBuffSkill. OnAutoBattle reads one
    /// of them, chosen by CharacterId, to decide whether the buff skill at list index 4 should be
    /// cast again.
    /// </summary>
    private bool m_bAttackBuff = false;
    private bool m_bDefenceBuff = false;
    private bool m_bCriticalBuff = false;

    /// <summary>
    /// Slot id of the skill auto battle is pursuing, or -1 for none; OnAutoBattle, OnSkill and the
    /// Attack setter update it.
    /// </summary>
    private int m_nAutoSkillIdx = -1;
    /// <summary>
    /// Slot id of a skill the player pressed while out of range, or -1. AutoMove casts it on
    /// arrival when auto battle is off; OnSkill and StopAuto clear it.
    /// </summary>
    private int m_nRsvSkillIdx = -1;

    /// <summary>
    /// Whether the target info panel is open. OpenTargetUI and CloseTargetUI only act when it
    /// differs, so code that must force a panel refresh clears it first.
    /// </summary>
    private bool m_bOpenTargetHp = false;

    private Transform m_trnfAutoTarget;
    private Transform m_trnfChar;
    /// <summary>
    /// Time.time of the last SendPlayerMovement from manual or auto movement; sends are spaced at
    /// least 0.125 s apart.
    /// </summary>
    private float m_fmoveTime;
    /// <summary>
    /// Found by name in Start; Update returns at once while it is null.
    /// </summary>
    private CJoyStick joystick;
    public Toggle m_toggleAuto;
    private NavMeshAgent m_nav;
    private Animator m_ani;
    private Character m_character;
    private CPlayerObject m_playerObject;
    /// <summary>
    /// Overwritten in Start from InGameController.Inst.Location, so the Town default only applies
    /// before Start.
    /// </summary>
    public PlayerLocation m_location = PlayerLocation.Town;
    private GameUI m_gameUI;
    private InGame m_inGame;
    private Vector3 tempDest = Vector3.zero;

    /// <summary>
    /// Mining state shared by DigMineral, StartDig, CollectSmoke and AutoMove: the mineral
    /// transform, its config id, server instance id and arrangement id are remembered so completion
    /// and start requests can be sent later.
    /// </summary>
    private bool m_bInDigging;
    private int m_nMineralId;
    private Transform m_trnfMineral;
    private long m_lnMineralInstanceId;
    private bool m_bInCollecting;
    private int m_nMineralArrangeId;

    /// <summary>
    /// Set while a portal coroutine is entering, so OnTriggerEnter ignores further portal contacts
    /// until it is cleared.
    /// </summary>
    private bool m_bEntering;
    /// <summary>
    /// Set just before AutoMove calls itself, so that recursive call cannot start another
    /// recursion.
    /// </summary>
    private bool _isFirst;
    private bool m_bIsAriQuest;

    /// <summary>
    /// Prefers the monster target; returns the player target otherwise, or null when neither is
    /// set.
    /// </summary>
    public CObject Target { get { return null != m_monsterObject ? (CObject)m_monsterObject : (null != m_targetPlayer ? (CObject)m_targetPlayer : null); } }
    /// <summary>
    /// Returns the monster's InstanceId when a monster is targeted, otherwise the targeted player's
    /// Id.
    /// </summary>
    public long TargetInstanceId { get { return null != m_monsterObject ? m_monsterObject.InstanceId : m_targetPlayer.Id; } }

    /// <summary>
    /// Attack button handler registered in Start. Any running auto battle, auto move or auto quest
    /// is stopped before OnAttack runs.
    /// </summary>
    private void OnAttackEvent()
    {
        m_bAttackButton = true;
        m_bAutoAttack = false;
        if (true == m_bAuto || true == m_bAutoMove || m_character.AutoQuest)
        {
            // StopAuto reads m_bAutoBattle, so it has to be cleared first when auto battle is not
            // to be kept. With the preference at 1 the flag stays and StopAuto leaves the toggle
            // on and the press flag set.
            if (1 != PlayerPrefs.GetInt("MaintainAutoBattleId", 0))
            {
                m_bAutoBattle = false;

                StopAuto();
            }
            else
            {
                StopAuto();
            }
        }
        OnAttack();
    }

    /// <summary>
    /// Skill button handler for slots 0 to 3. A press is ignored while an earlier press is still
    /// marked in m_bAttackButton. Without a target, or during maintained auto battle, the skill is
    /// cast at once when ready. Otherwise the slot is reserved and the character either casts in
    /// range or walks until within cast range, and AutoMove casts the reserved slot on arrival.
    /// </summary>
    private void OnSkillEvent(int nIdx)
    {
        if (m_bAttackButton)
            return;

        m_bAttackButton = true;
        m_bAutoSkill = false;
        if (true == m_playerObject.bCC)
            return;

        var skill = m_character.GetAccountHeroSkillBySlotId(nIdx);
        if (true == m_bAuto || true == m_bAutoMove || m_character.AutoQuest)
        {
            if (1 != PlayerPrefs.GetInt("MaintainAutoBattleId", 0))
            {
                m_bAutoBattle = false;

                StopAuto();
            }
            else
            {
                // With the maintain preference on, auto modes are only stopped when the pressed
                // skill is ready; a cooling skill leaves auto running.
                if (skill.RemainCoolTime <= 0)
                {
                    StopAuto();
                }
            }
        }
        // The second operand already implies a target, so this branch means "no target, or auto
        // battle is being maintained".
        if (null == m_trnfTarget || (null != m_trnfTarget && m_bAutoBattle))
        {
            if (0 < skill.RemainCoolTime)
            {
                m_bAttackButton = false;
                return;
            }

            OnSkill(nIdx);
        }
        else
        {
            // Remembered before the range test so that AutoMove can cast it after the walk that
            // AutoMoveTarget starts.
            m_nRsvSkillIdx = nIdx;
            var dist = Vector3.Distance(m_trnfChar.position, m_trnfTarget.position);
            if (dist <= skill.HeroSkill.CastRange)
            {
                if (null != m_character.GetEquippedHeroGear((int)GearTypeDesc.Weapon))
                    OnSkill(nIdx);
            }
            else
            {
                // The cast range becomes the NavMeshAgent stopping distance, so the walk ends just
                // inside it.
                AutoMoveTarget(m_character.ContinentId, m_trnfTarget.position, skill.HeroSkill.CastRange);
            }
        }
    }

    /// <summary>
    /// Basic attack shared by the attack button and auto battle. It refuses during CC, death or the
    /// "Dead" tag, interrupts digging, collecting and riding, then fires the "attack1" trigger. A
    /// target is found when none is alive, the target panel is opened for a monster or player, and
    /// the character turns to face the target.
    /// </summary>
    private void OnAttack()
    {
        // CC효과 중일 경우
        if(m_playerObject.bCC == true)
        {
            return;
        }
        
        if (m_bIsDead)
        {
            return;
        }

        if (tag == "Dead")
            return;

        if (m_bInDigging)
        {
            StopDigging();
        }

        if (m_bInCollecting)
        {
            StopCollectingSmoke();
        }

        if (Config.instance.SelectedPlayCharacter.IsRiding == true)
        {
            EndRidePet();
        }

        // The trigger fires before any target check, so the swing still plays when FindTarget
        // finds nothing.
        m_ani.SetTrigger("attack1");

        var attackRange = 0f;
        // Because the flag is cleared here, OpenTargetUI below really opens the panel, and the
        // else-if branch further down runs whenever a live target already exists.
        m_bOpenTargetHp = false;

        // Unarmed range comes from DefaultCharacterList at CharacterId - 1 (CharacterId 1 reads
        // index 0); armed range comes from the GearList entry with the equipped weapon's GearId.
        if (null == m_character.GetEquippedHeroGear((int)GearTypeDesc.Weapon))
        {
            attackRange = Config.instance.DefaultCharacterList[(int)m_character.CharacterId - 1].AttackRange;
        }
        else
        {
            attackRange = Config.instance.GearList.Find(b => b.GearId == m_character.GetEquippedHeroGear((int)GearTypeDesc.Weapon).GearId).AttackRange;
        }
        // A target whose tag is "Dead" is treated like no target and replaced.
        if (null == m_trnfTarget || (null != m_trnfTarget && m_trnfTarget.CompareTag("Dead")))
        {
            // The range is squared to match FindTarget's squared-distance comparison; a range of 3
            // passes 9.
            m_trnfTarget = FindTarget(Mathf.Pow(attackRange, 2));
            if (null == m_trnfTarget)
            {
                CloseTargetUI();
                return;
            }

            // A target without CMonsterObject is taken as a player and must carry CPlayerObject.
            m_monsterObject = m_trnfTarget.GetComponent<CMonsterObject>();
            if (null == m_monsterObject)
            {
                m_targetPlayer = m_trnfTarget.GetComponent<CPlayerObject>();
                OpenTargetUI(m_targetPlayer.AccountHeroData.AccountHeroId, 0, m_targetPlayer.AccountHeroData.Name, m_targetPlayer.AccountHeroData.TotalLevel, m_targetPlayer.AccountHeroData.MaxHp, m_targetPlayer.AccountHeroData.HpBar);
            }
            else
            {
                OpenTargetUI(0, m_monsterObject.MobData.InstanceId, m_monsterObject.MobData.Name, m_monsterObject.MobData.Level, m_monsterObject.MobData.MaxHP, m_monsterObject.MobData.HpBar);
            }
        }
        else if(false == m_bOpenTargetHp)
        {
            m_monsterObject = m_trnfTarget.GetComponent<CMonsterObject>();
            if (null == m_monsterObject)
            {
                m_targetPlayer = m_trnfTarget.GetComponent<CPlayerObject>();
                OpenTargetUI(m_targetPlayer.AccountHeroData.AccountHeroId, 0, m_targetPlayer.AccountHeroData.Name, m_targetPlayer.AccountHeroData.TotalLevel, m_targetPlayer.AccountHeroData.MaxHp, m_targetPlayer.AccountHeroData.HpBar);
            }
            else
            {
                // For an existing monster target the Mob record is read again from
                // monsterDataManager by instance id, so the panel shows current level and HP
                // values.
                Mob mob = InGameController.Inst.monsterDataManager[m_monsterObject.MobData.InstanceId];

                OpenTargetUI(0, mob.InstanceId, mob.Name, mob.Level, mob.MaxHP, mob.HpBar);
            }
        }

        // Y is copied from the character so LookAt only turns around the vertical axis and never
        // tilts.
        var tmpTargetPosition = m_trnfTarget.position;
        tmpTargetPosition.y = m_trnfChar.position.y;
        m_trnfChar.LookAt(tmpTargetPosition);
    }

    /// <summary>
    /// Chooses the search centre from the "AutoBattleRangeId" preference (default 2): during auto
    /// battle any value other than 2 searches around m_vcStartAutoBattlePosition, so the character
    /// stays near where auto battle began; every other case searches around the current position.
    /// </summary>
    private Transform FindTarget(float fDistance, int nTargetId = 0)
    {
        int autoBattleRangeId = PlayerPrefs.GetInt("AutoBattleRangeId", 2);

        if (m_bAuto)
        {
            if (2 == autoBattleRangeId)
                return FindTarget(fDistance, m_trnfChar.position, nTargetId);
            else
                return FindTarget(fDistance, m_vcStartAutoBattlePosition, nTargetId);
        }

        return FindTarget(fDistance, m_trnfChar.position, nTargetId);
    }

    /// <summary>
    /// Collects colliders on the "Mob" layer with fDistance as the sphere radius, then keeps the
    /// nearest one tagged "Mob" that is not this object. fDistance doubles as the running best
    /// squared distance: with 100 passed and mobs at squared distances 64 then 25, the first lowers
    /// it to 64 and the second wins with 25. Returns null when nothing qualifies.
    /// </summary>
    private Transform FindTarget(float fDistance, Vector3 centerPosition, int nTargetId = 0)
    {
        var layermask = LayerMask.NameToLayer("Mob");

        Collider[] cols = Physics.OverlapSphere(centerPosition, fDistance, 1 << layermask);

        Transform trnfFindCandidate = null;

        for (int i = 0; i < cols.Length; ++i)
        {
            CMonsterObject comp = cols[i].GetComponent<CMonsterObject>();
            // A nonzero nTargetId keeps only monsters with that MonsterId; colliders without
            // CMonsterObject are not filtered here and still need the "Mob" tag.
            if (0 != nTargetId && null != comp && nTargetId != comp.MobData.MonsterId)
                continue;

            if (true == cols[i].CompareTag("Mob"))
            {
                if (cols[i].transform == this.transform)
                    continue;

                if (Vector3.SqrMagnitude(centerPosition - cols[i].transform.position) < fDistance)
                {
                    fDistance = Vector3.SqrMagnitude(centerPosition - cols[i].transform.position);
                    trnfFindCandidate = cols[i].transform;
                }
            }
        }

        return trnfFindCandidate;
    }
    
    /// <summary>
    /// Entry point for the auto toggle. Turning off clears m_bAutoBattle first and ends in
    /// StopAuto. Both directions return early during CC, for a first-play character, or while the
    /// UI is not movable, so an "off" in those states only clears the flag. Turning on reads the
    /// range preference, records the start position, sets the search distance, stops manual
    /// movement unless auto-moving, and starts the tick coroutine.
    /// </summary>
    public void AutoBattle(bool bAuto)
    {
        if (false == bAuto)
        {
            m_bAutoBattle = false;
        }

        // 플레이어 CC 끝나지 않았을 경우 무시
        if (m_playerObject.bCC == true)
            return;

        if (Config.instance.SelectedPlayCharacter.IsFirstPlay)
            return; // 첫 플레이용 캐릭터의 경우 자동 사냥을 돌리지 않는다.

        if (!m_gameUI.IsMovable)
            return;

        if (m_bUseSkill)
            m_bUseSkill = false;

        if (bAuto)
        {
            m_playerObject.SetHUDAutoBattle();
            
            m_bAuto = true;

            m_nAutoBattleRangeType = PlayerPrefs.GetInt("AutoBattleRangeId", 2);
            m_vcStartAutoBattlePosition = transform.position;

            // Range types 0 and 2 both search within 100 and type 1 within 15; other values keep
            // the previous distance.
            switch (m_nAutoBattleRangeType)
            {
                case 0:
                    m_nTargetDistance = 100;
                    break;
                case 1:
                    m_nTargetDistance = 15;
                    break;
                case 2:
                    m_nTargetDistance = 100;
                    break;
                default:
                    break;
            }

            ResetAllAnimatorParameter();
            if (false == m_bAutoMove)
                StopManualMove();

            // Started by name so the StopCoroutine("AutoBattleCoroutine") calls in StopAuto,
            // StopAutoBattle and OnAutoBattle can stop it.
            StartCoroutine("AutoBattleCoroutine");

            m_inGame.FollowBackCamera(false);
        }
        else
            StopAuto();        
    }

    /// <summary>
    /// One auto-battle tick, run every 0.1 s. It waits while an attack, move, CC or skill is in
    /// progress, cancels on joystick input, and handles a pending auto skill first. Without one it
    /// ends auto battle when the main quest is done, replaces dead targets, tries the buff skill or
    /// a random ready skill, and otherwise falls back to a basic attack or walks toward the target.
    /// </summary>
    private void OnAutoBattle()
    {
        // Auto battle counts as "maintained" only when the preference is 1 and no auto quest of
        // any kind is running.
        if (1 == PlayerPrefs.GetInt("MaintainAutoBattleId", 0)
            && false == m_character.AutoQuest
            && false == m_character.AutoDailyQuest
            && false == m_character.AutoSuppressionQuest)
        {
            m_bAutoBattle = true;
        }
        else
        {
            m_bAutoBattle = false;
        }

        if (m_bAttack || m_bAutoMove || m_playerObject.bCC || m_bUseSkill)
            return;

        if (true == m_bAttackButton)
        {
            return;
        }
        
        // Moving the joystick cancels auto battle entirely and closes the target panel.
        if (joystick.Move == true)
        {
            CloseTargetUI();
            m_bUseSkill = false;
            m_bOpenTargetHp = false;
            StopAuto();
            return;
        }

        // With "FieldPvpModeId" at 0 or 4 a player target is replaced by a fresh search, which
        // only finds Mob-layer colliders.
        int autoPKMode = PlayerPrefs.GetInt("FieldPvpModeId", 0);
        if (autoPKMode == 0 || autoPKMode == 4)
        {
            if (null != m_trnfTarget && m_trnfTarget.CompareTag("Player"))
            {
                m_trnfTarget = FindTarget(Mathf.Pow(m_nTargetDistance, 2));
            }
        }

        // No new action is chosen while the animator's current state is tagged attack, Move or
        // Dead.
        if (m_ani.GetCurrentAnimatorStateInfo(0).IsTag("attack") ||
            m_ani.GetCurrentAnimatorStateInfo(0).IsTag("Move") ||
            m_ani.GetCurrentAnimatorStateInfo(0).IsTag("Dead"))
            return;

        // Without the base auto-quest setting, reaching the kill count only updates the main-quest
        // border and arrow; auto battle keeps going.
        if (false == Config.instance.GameConfig.AutoQuestBaseSetting)
        {
            if (null != m_character.MainQuest)
            {
                if (Config.instance.SelectedPlayCharacter.MainQuest.MonsterCount <= m_character.MainQuest.MonsterKilledCount)
                {
                    m_gameUI.SetVisibleMainQuestBorder(false);

                    if(0 == Config.instance.SelectedPlayCharacter.Tradition)
                        m_gameUI.SetVisibleMainQuestArrow(true);
                }
            }
        }

        // 쿨타임이 돌았을 경우 스킬 시전 이후 기본 공격 시전
        if (-1 != m_nAutoSkillIdx)
        {
            // A pending skill whose cooldown is 0, or one that is missing, clears the pending slot
            // and ends this tick, so the next tick chooses afresh. A pending skill still cooling
            // is swapped for a random ready skill when one exists, otherwise it is kept and
            // OnSkill will reject it.
            var skill = m_character.GetAccountHeroSkillBySlotId(m_nAutoSkillIdx);
            if (null != skill && 0 < skill.RemainCoolTime)
            {
                var arrSkill = EnableSkillIndex();
                if (0 < arrSkill.Count)
                {
                    // EnableSkillIndex returns list indexes, not slot ids, so the skill is read
                    // from AccountHeroSkillList and its SlotId is stored.
                    int skillIdx = arrSkill[ UnityEngine.Random.Range(0, arrSkill.Count) ];
                    skill = m_character.AccountHeroSkillList[skillIdx];
                    m_nAutoSkillIdx = skill.SlotId;
                }
            }
            else
            {
                m_nAutoSkillIdx = -1;

                return;
            }

            // Range type 0 searches only as far as the skill can be cast.
            if (0 == PlayerPrefs.GetInt("AutoBattleRangeId", 2))        // 자운동
                m_nTargetDistance = (int)skill.HeroSkill.CastRange;

            if (null == m_trnfTarget || (null != m_trnfTarget && m_trnfTarget.CompareTag("Dead")))
            {
                m_trnfTarget = FindTarget(Mathf.Pow(m_nTargetDistance, 2));
            }

            if (null == m_trnfTarget)
                return;

            // Distance is measured on the XZ plane against HeroSkill.Range squared: with Range 5,
            // a target offset by 3 and 4 gives 9 + 16 = 25 ≤ 25, so the skill is cast.
            var charPos = new Vector3(m_trnfChar.position.x, 0, m_trnfChar.position.z);
            var targetPos = new Vector3(m_trnfTarget.position.x, 0, m_trnfTarget.position.z);
            if ((charPos - targetPos).sqrMagnitude <= Mathf.Pow((skill.HeroSkill.Range), 2))
            {
                if (null != m_character.GetEquippedHeroGear((int)GearTypeDesc.Weapon))
                    OnSkill(skill.SlotId);
            }
            else if (0 != PlayerPrefs.GetInt("AutoBattleRangeId", 2))
            {
                // Range type 0 never walks toward a target that is out of range; other types walk
                // until within cast range.
                AutoMoveTarget(m_character.ContinentId, m_trnfTarget.position + Vector3.zero, skill.HeroSkill.CastRange);
            }

            return;
        }

        //퀘스트 몬스터를 모두 죽이면 자동 전투종료
        if (true == m_character.AutoQuest && true == CompleteQuest() && true == Config.instance.GameConfig.AutoQuestBaseSetting)
        {
            // Ends auto battle directly instead of through StopAuto, so the toggle, HUD and quest
            // state are left as they are.
            m_nav.stoppingDistance = 0f;
            ResetAllAnimatorParameter();

            StopCoroutine("AutoBattleCoroutine");
            m_bAuto = false;

            return;
        }

        // 타겟이 없을 경우
        if (null == m_trnfTarget)
        {
            // Triggers are reset so no queued attack or skill trigger fires when there is no
            // target.
            ResetAllAnimatorParameter();
        }

        // 타겟이 있을 경우
        if (null != m_trnfTarget && m_trnfTarget.CompareTag("Dead"))
        {
            // 타겟을 사망 시 다른 타겟으로 변경
            m_trnfTarget = FindTarget(Mathf.Pow(m_nTargetDistance, 2));

            // The replacement target gets its panel opened; OpenTargetUI does nothing if the panel
            // is still marked open.
            if (null != m_trnfTarget)
            {
                m_monsterObject = m_trnfTarget.GetComponent<CMonsterObject>();

                if (null == m_monsterObject)
                {
                    m_targetPlayer = m_trnfTarget.GetComponent<CPlayerObject>();
                    OpenTargetUI(m_targetPlayer.AccountHeroData.AccountHeroId, 0, m_targetPlayer.AccountHeroData.Name, m_targetPlayer.AccountHeroData.TotalLevel, m_targetPlayer.AccountHeroData.MaxHp, m_targetPlayer.AccountHeroData.HpBar);
                }
                else
                {
                    OpenTargetUI(0, m_monsterObject.MobData.InstanceId, m_monsterObject.MobData.Name, m_monsterObject.MobData.Level, m_monsterObject.MobData.MaxHP, m_monsterObject.MobData.HpBar);
                }
            }

            ResetAllAnimatorParameter();
        }


        // skill idx가 빈값이 아닐경우 조건에 맞게끔 선택된 skill이 나갈 것임
        var arrSummonSkill = EnableSkillIndex();
        // Becomes true when this tick started a skill or a walk toward the target, which
        // suppresses the basic attack below.
        bool isSkill = false;

        if (0 < arrSummonSkill.Count)
        {

            int skillIdx = arrSummonSkill[ UnityEngine.Random.Range(0, arrSummonSkill.Count) ];
            var skill = m_character.AccountHeroSkillList[skillIdx];

            // Recorded before casting so the next tick treats it as the pending skill.
            m_nAutoSkillIdx = skill.SlotId;

            if (0 == PlayerPrefs.GetInt("AutoBattleRangeId", 2))        // 자운동
                m_nTargetDistance = (int)skill.HeroSkill.CastRange;

            if (null == m_trnfTarget || (null != m_trnfTarget && m_trnfTarget.CompareTag("Dead")))
            {
                m_trnfTarget = FindTarget(Mathf.Pow(m_nTargetDistance, 2));
            }


            // 타겟이 있을 경우
            if (null != m_trnfTarget)
            {
                // List index 4 is treated as the buff skill. CharacterId 1 checks the defence
                // buff, 2 the critical buff and 3 the attack buff; other ids count as no active
                // buff.
                var skillDefence = m_character.AccountHeroSkillList[4];
                bool isCurBuff = false;

                switch (m_character.CharacterId)
                {
                    case 1:
                        isCurBuff = m_bDefenceBuff;
                        break;
                    case 3:
                        isCurBuff = m_bAttackBuff;
                        break;
                    case 2:
                        isCurBuff = m_bCriticalBuff;
                        break;
                    default:
                        break;
                }

                // 상시 스킬인 Vigor의 경우 버프 대상이 아니다.
                if (0 == skillDefence.AbnormalStateDurationTime)
                    isCurBuff = false;


                // The buff is cast when it is not active, the level requirement is met,
                // "AutoBuffSkillId" is 1 (the default) and its cooldown is exactly 0. OnSkill with
                // bBuff true substitutes index 4 whatever slot is passed.
                if (null != skillDefence && false == isCurBuff && m_character.TotalLevel >= skillDefence.HeroSkill.RequiredHeroLevel && 1 == PlayerPrefs.GetInt("AutoBuffSkillId", 1) && 0 == skillDefence.RemainCoolTime)        // 자운동
                {
                    m_nAutoSkillIdx = skillDefence.SlotId;
                    isSkill = OnSkill(skillDefence.SlotId, true);
                }
                else
                {
                    // Otherwise the random skill is cast within its CastRange when a weapon is
                    // equipped; out of range and with range type not 0 the character walks toward
                    // the target, which also counts as acting this tick.
                    var dist = Vector3.Distance(m_trnfChar.position, m_trnfTarget.position);
                    if (dist <= skill.HeroSkill.CastRange)
                    {
                        if (null != m_character.GetEquippedHeroGear((int)GearTypeDesc.Weapon))
                        {
                            isSkill = true;

                            isSkill = OnSkill(skill.SlotId);
                        }
                    }
                    else if (0 != PlayerPrefs.GetInt("AutoBattleRangeId", 2))
                    {
                        AutoMoveTarget(m_character.ContinentId, m_trnfTarget.position, skill.HeroSkill.CastRange);
                        isSkill = true;
                    }
                }
            }
        }

        // 스킬이 진행되지 않는 경우 기본 자동사냥
        if (!isSkill)
        {
            // The attack range is found the same way as in OnAttack: default character entry when
            // unarmed, else the weapon's gear entry.
            float fAttackRange = 0f;

            if (null == m_character.GetEquippedHeroGear((int) GearTypeDesc.Weapon))
            {
                fAttackRange = Config.instance.DefaultCharacterList[(int) m_character.CharacterId - 1].AttackRange;
            }
            else
            {
                fAttackRange =
                    Config.instance.GearList.Find(b =>
                        b.GearId == m_character.GetEquippedHeroGear((int) GearTypeDesc.Weapon).GearId).AttackRange;
            }

            if (0 == PlayerPrefs.GetInt("AutoBattleRangeId", 2)) // 자운동
                m_nTargetDistance = (int) fAttackRange;

            if (null == m_trnfTarget || (null != m_trnfTarget && m_trnfTarget.CompareTag("Dead")))
            {
                m_trnfTarget = FindTarget(Mathf.Pow(m_nTargetDistance, 2));
            }

            // Within attack range OnAttack runs; beyond it the character walks to the target with
            // the attack range as stopping distance, except for range type 0.
            if (null != m_trnfTarget)
            {
                var dist = Vector3.Distance(m_trnfChar.position, m_trnfTarget.position);
                if (dist <= fAttackRange)
                {
                    OnAttack();
                }
                else if (0 != PlayerPrefs.GetInt("AutoBattleRangeId", 2))
                {
                    AutoMoveTarget(m_character.ContinentId, m_trnfTarget.position, fAttackRange);
                }
            }
        }        
    }

    /// <summary>
    /// Starts the skill in slot nSkillIdx, or the buff skill at list index 4 when bBuff is true. It
    /// returns false when refused (dead, busy, missing skill, cooldown, no or unwearable weapon,
    /// level too low) and true when the animation was started or the skill popup for this slot was
    /// open. After starting it finds or refreshes the target and faces it.
    /// </summary>
    private bool OnSkill(int nSkillIdx, bool bBuff = false)
    {
        // The reservation is cleared first so AutoMove does not retry a cast that is refused here.
        m_nRsvSkillIdx = -1;

        if (m_bIsDead || m_bAttack || m_bUseSkill)
            return false;

        if (tag == "Dead")
            return false;

        if (m_bInDigging)
        {
            StopDigging();
        }

        if (m_bInCollecting)
        {
            StopCollectingSmoke();
        }

        // Any pet ride is ended before the cast.
        EndRidePet();

        var skill = m_character.GetAccountHeroSkillBySlotId(nSkillIdx);
        if (true == bBuff)
            skill = m_character.AccountHeroSkillList[4];
        if (null == skill)
            return false;

        // While the skill popup is showing this slot, nothing is cast; a new random auto skill is
        // chosen instead and the call reports success.
        if (m_gameUI.SkillPopup.gameObject.activeSelf && m_gameUI.DesIdx == nSkillIdx)
        {
            var arrSummonSkill = EnableSkillIndex();
            if (0 < arrSummonSkill.Count)
            {
                int skillIdx = arrSummonSkill[ UnityEngine.Random.Range(0, arrSummonSkill.Count) ];
                var curSkill = m_character.AccountHeroSkillList[skillIdx];

                m_nAutoSkillIdx = curSkill.SlotId;
            }
            else
            {
                m_nAutoSkillIdx = -1;
            }

            return true;
        }

        var weapon = m_character.GetEquippedHeroGear((int)GearTypeDesc.Weapon);
        bool isWearable = true;
        if (null != weapon)
            isWearable = m_character.IsWearable(weapon);

        // A refusal also clears m_bAttackButton, so the player can press again straight away.
        if (0 < skill.RemainCoolTime || null == weapon || skill.HeroSkill.RequiredHeroLevel > m_character.TotalLevel || !isWearable)
        {
            m_bAttackButton = false;
            return false;
        }

        CastingSkillIndex = skill.HeroSkillId;

        // The animator trigger number is HeroSkillId mod 5 with 0 mapped to 5: id 7 fires
        // "skill2", id 10 fires "skill5".
        int id = (int)skill.HeroSkillId % 5;
        if (0 == id)
            id = 5;

        m_ani.SetTrigger("skill" + id);
        m_bUseSkill = true;

        // The cooldown restarts and the skill is handed to CPlayerObject before the target search,
        // so even a cast with no target found still counts.
        skill.ResetHeroSkill();
        m_playerObject.SummonSkill = skill.HeroSkill;

        m_gameUI.SetFP();
        m_bOpenTargetHp = false;

        // No live target means a fresh search within the squared cast range; if none is found the
        // panel closes and the call still returns true.
        if (null == m_trnfTarget || (null != m_trnfTarget && m_trnfTarget.CompareTag("Dead")))
        {
            m_trnfTarget = FindTarget(Mathf.Pow(skill.HeroSkill.CastRange, 2));
            if (null == m_trnfTarget)
            {
                CloseTargetUI();
                return true;
            }

            m_monsterObject = m_trnfTarget.GetComponent<CMonsterObject>();
            if (null == m_monsterObject)
            {
                m_targetPlayer = m_trnfTarget.GetComponent<CPlayerObject>();
                OpenTargetUI(m_targetPlayer.AccountHeroData.AccountHeroId, 0, m_targetPlayer.AccountHeroData.Name,
                    m_targetPlayer.AccountHeroData.TotalLevel, m_targetPlayer.AccountHeroData.MaxHp,
                    m_targetPlayer.AccountHeroData.HpBar);
            }
            else
            {
                OpenTargetUI(0, m_monsterObject.MobData.InstanceId, m_monsterObject.MobData.Name,
                    m_monsterObject.MobData.Level, m_monsterObject.MobData.MaxHP,
                    m_monsterObject.MobData.HpBar);
            }
        }
        else if(false == m_bOpenTargetHp)
        {
            // The cached monster is resolved again when missing, then the panel is opened using
            // fresh Mob data for monsters or the hero data for players.
            if (null == m_monsterObject)
            {
                m_monsterObject = m_trnfTarget.GetComponent<CMonsterObject>();
                if (null == m_monsterObject)
                {
                    m_targetPlayer = m_trnfTarget.GetComponent<CPlayerObject>();
                }
            }
            if (null == m_monsterObject)
            {
                m_targetPlayer = m_trnfTarget.GetComponent<CPlayerObject>();
                OpenTargetUI(m_targetPlayer.AccountHeroData.AccountHeroId, 0, m_targetPlayer.AccountHeroData.Name,
                    m_targetPlayer.AccountHeroData.TotalLevel, m_targetPlayer.AccountHeroData.MaxHp,
                    m_targetPlayer.AccountHeroData.HpBar);
            }
            else
            {
                Mob mob = InGameController.Inst.monsterDataManager[m_monsterObject.MobData.InstanceId];

                OpenTargetUI(0, mob.InstanceId, mob.Name, mob.Level, mob.MaxHP, mob.HpBar);
            }
            m_bOpenTargetHp = true;
        }

        var tmpTargetPosition = m_trnfTarget.position;
        tmpTargetPosition.y = m_trnfChar.position.y;
        m_trnfChar.LookAt(tmpTargetPosition);

        return true;
    }

    /// <summary>
    /// Spawns the effect object for the skill recorded in CastingSkillIndex. AnchorType 1 places it
    /// on the player; AnchorType 2 places it on the target, or Range units in front for SkillType 2
    /// without a target, while SkillType 3 without a target gives up. The object is destroyed after
    /// 3 s; SkillType 1 adds nothing more, and other types get a gravity-free Rigidbody and an
    /// initialised CSkillObject.
    /// </summary>
    public void SkillSequence()
    {
        var skill = m_character.AccountHeroSkillList.Find(a => a.HeroSkillId == CastingSkillIndex);
        var heroSkill = skill.HeroSkill;
        var newGameObject = new GameObject();

        if (heroSkill.AnchorType == 1)//AnchorType Player
        {
            newGameObject.transform.position = transform.position;
            newGameObject.transform.rotation = transform.rotation;
        }
        else if (heroSkill.AnchorType == 2)//AnchorType Monster
        {
            Debug.Log("Skill Type : " + heroSkill.SkillType);
            if (null != m_trnfTarget)
            {
                newGameObject.transform.position = m_trnfTarget.position;
            }
            else if (heroSkill.SkillType == 2)//FRONT_DIRECTION
            {
                newGameObject.transform.position = transform.position + transform.forward * heroSkill.Range;
            }
            else if (heroSkill.SkillType == 3)//FRONT_ICON
            {
                Debug.Log("Skill Type : " + heroSkill.SkillType);
                Destroy(newGameObject, 3f);
                return;
            }
            newGameObject.transform.rotation = transform.rotation;
        }
        // Destruction is scheduled before the SkillType check so every spawned object is removed
        // after 3 s, including the casting-type one that returns next.
        Destroy(newGameObject, 3f);

        if (heroSkill.SkillType == 1)//Casting Type
        {
            return;
        }
        var skillRigidbody = newGameObject.AddComponent<Rigidbody>();
        skillRigidbody.useGravity = false;

        var skillObject = newGameObject.AddComponent<CSkillObject>();
        skillObject.Init(m_playerObject.AccountHeroData.AccountHeroId, heroSkill, CastingSkillIndex, true);
    }

    // 몬스터는 제거됬을 경우 cur : 0 to find target
    public void UpdateTargetHpBar(bool bIsDie, int nHp, long lnInstanceId)
    {
        // lnInstanceId 0 always closes the panel; a nonzero id that does not match the current
        // target is ignored. For a monster target the target fields stay set and Update clears
        // them once the tag becomes "Dead". For a player target the fields are cleared here.
        if (null != m_monsterObject)
        {
            if (lnInstanceId != m_monsterObject.MobData.InstanceId && 0 != lnInstanceId)
                return;

            if (true == bIsDie || 0 == lnInstanceId)
            {
                m_gameUI.CloseTargetInfo();
                m_bOpenTargetHp = false;
            }
            else
                m_gameUI.UpdateTargetHp(0, lnInstanceId, m_monsterObject.MobData.Level, nHp, m_monsterObject.MobData.MaxHP);
        }
        else if (null != m_targetPlayer)
        {
            // Player ids are compared after casting the long instance id to int.
            if ((int)lnInstanceId != m_targetPlayer.AccountHeroData.AccountHeroId && lnInstanceId != 0)
                return;

            if (true == bIsDie || 0 == lnInstanceId)
            {
                m_gameUI.CloseTargetInfo();
                m_bOpenTargetHp = false;

                m_trnfTarget = null;
                m_targetPlayer = null;
            }
            else
            {
                m_gameUI.UpdateTargetHp(m_targetPlayer.AccountHeroData.AccountHeroId, 0, m_targetPlayer.AccountHeroData.TotalLevel, nHp, m_targetPlayer.AccountHeroData.MaxHp);
                m_gameUI.UpdateTargetPlayerHp(m_targetPlayer.AccountHeroData.TotalLevel, nHp, m_targetPlayer.AccountHeroData.MaxHp);
            }
        }
    }

    /// <summary>
    /// Lists indexes into AccountHeroSkillList of skills auto battle may cast: slotted, cooldown 0
    /// or less, level requirement met, HeroSkillId not a multiple of 5, and not the slot shown in
    /// an open skill popup. Unarmed characters get an empty list, so auto battle only uses basic
    /// attacks; a skill with HeroSkillId 10 is never chosen here.
    /// </summary>
    private List<int> EnableSkillIndex()
    {
        // 무기가 없을 경우 자취없이 기본 공격만
        var arrSkillIdx = new List<int>();
        if (null == m_character.GetEquippedHeroGear((int)GearTypeDesc.Weapon))
            return arrSkillIdx;

        // 요구레벨에 충족될 경우 분류
        var arrSkill = m_character.AccountHeroSkillList;
        for (var i = 0; i < arrSkill.Count; ++i)
        {
            if (arrSkill[i].SlotId != -1 &&
                0 >= arrSkill[i].RemainCoolTime &&
                arrSkill[i].HeroSkill.RequiredHeroLevel <= m_character.TotalLevel &&
                0 != (arrSkill[i].HeroSkillId % 5)
                )
            {
                if (arrSkill[i].SlotId != m_gameUI.DesIdx || !m_gameUI.SkillPopup.gameObject.activeSelf)
                {
                    arrSkillIdx.Add(i);
                }
            }
        }

        return arrSkillIdx;
    }

    /// <summary>
    /// Only trigger parameters are reset; bools such as "run", "dig" and "dead" keep their values.
    /// </summary>
    private void ResetAllAnimatorParameter()
    {
        for (int i = 0; i < m_ani.parameterCount; ++i)
        {
            if (m_ani.parameters[i].type == AnimatorControllerParameterType.Trigger)
            {
                m_ani.ResetTrigger(m_ani.parameters[i].name);
            }
        }
    }

    /// <summary>
    /// Opens the target panel only when it is not already open, which is why callers clear
    /// m_bOpenTargetHp to force a refresh.
    /// </summary>
    public void OpenTargetUI(int nAccountId, long lnInstanceId, string sName, int nLvl, int nMaxHp, int nCurHp)
    {
        if (m_bOpenTargetHp)
            return;

        m_gameUI.OpenTargetInfo(nAccountId, lnInstanceId, sName, nLvl, nMaxHp, nCurHp);
        m_bOpenTargetHp = true;
    }

    public void CloseTargetUI()
    {
        if (!m_bOpenTargetHp)
            return;

        m_gameUI.CloseTargetInfo();
        m_bOpenTargetHp = false;
    }

    public void AttackEvent(int nIdx)
    {

    }

    public void SkillEvent(int nIdx)
    {
    }

    /// <summary>
    /// Reports auto battle (m_bAuto), not the unused m_bAutoAttack flag.
    /// </summary>
    public bool IsAutoAttack
    {
        get
        {
            return m_bAuto;
        }
    }

    public bool IsAutoMove
    {
        get
        {
            return m_bAutoMove;
        }
    }

    /// <summary>
    /// Set by StartRidePet before the ride request and checked there to refuse overlapping
    /// requests.
    /// </summary>
    public bool IsRidingSequence { get; set; }
    /// <summary>
    /// While true, Fly refuses new requests and StopAuto keeps the current NavMeshAgent path.
    /// </summary>
    public bool IsFlyingSequence { get; set; }
    public bool IsFlyCasting { get; set; }

    /// <summary>
    /// Snapshot of the auto modes at death, written by the Dead setter and replayed by
    /// SetAutoBeforeDead.
    /// </summary>
    public bool IsAutoBeforeDead { get; set; }

    public bool IsAutoQuestBeforeDead { get; set; }
    public bool IsAutoDailyQuestBeforeDead { get; set; }
    public bool IsAutoSuppressionQuestBeforeDead { get; set; }

    /// <summary>
    /// Setting true zeroes HP, snapshots the auto states, stops everything, plays the death
    /// animation and tags the object "Dead", which OnAttack, OnSkill and Update check. It also puts
    /// Gouthan mine collecting to sleep, clears buffs and drops the target. Setting false only
    /// clears the flag.
    /// </summary>
    public bool Dead
    {
        get
        {
            return m_bIsDead;
        }
        set
        {
            m_bIsDead = value;

            if (m_bIsDead)
            {
                m_character.Hp = 0;
                m_character.HpBar = 0;

                // The snapshot must be taken before StopAuto, which turns the toggle off and
                // clears every auto-quest flag.
                IsAutoBeforeDead = m_toggleAuto.isOn;
                IsAutoQuestBeforeDead = m_character.AutoQuest;
                IsAutoDailyQuestBeforeDead = m_character.AutoDailyQuest;
                IsAutoSuppressionQuestBeforeDead = m_character.AutoSuppressionQuest;
                StopAuto();

                m_ani.SetBool("dead", true);
                gameObject.tag = "Dead";

                if (m_location == PlayerLocation.GouthanMine)
                    m_playerObject.SleepCollect();

                Config.instance.SelectedPlayCharacter.ClearGoodsBuffs();
                Config.instance.SelectedPlayCharacter.RemoveBuff();
                ResetBuffSkill();
                m_gameUI.UpdateBuffs();

                m_trnfTarget = null;
                
            }
        }
    }

    /// <summary>
    /// Resumes what was running at death, in priority order: main quest, then daily quest, then
    /// suppression quest, then plain auto battle. The quest coroutines are started by name with the
    /// UI's teleport flag.
    /// </summary>
    public void SetAutoBeforeDead()
    {
        if (IsAutoQuestBeforeDead)
            StartCoroutine("StartAutoQuest");
        else if (IsAutoDailyQuestBeforeDead)
            StartCoroutine("StartAutoDailyQuest", m_gameUI.IsTeleport);
        else if (IsAutoSuppressionQuestBeforeDead)
            StartCoroutine("StartAutoSuppressionQuest", m_gameUI.IsTeleport);
        else
        {
            m_toggleAuto.isOn = IsAutoBeforeDead;
            AutoBattle(m_toggleAuto.isOn);
        }            
    }

    public bool Attack
    {
        get
        {
            return m_bAttack;
        }
        set
        {
            m_bAttack = value;

            // Ending an attack also drops the in-flight skill and the pending auto skill and
            // resets triggers, so the next auto-battle tick chooses afresh.
            if (!value)
            {
                m_bUseSkill = false;
                m_nAutoSkillIdx = -1;
                ResetAllAnimatorParameter();
            }
        }
    }

    private void OnDestroy()
    {
        Debug.Log("PlayerControl Destory");
    }

    /// <summary>
    /// Caches components and scene objects, registers the button and toggle listeners, and resumes
    /// auto quest, cross-continent auto move or a forced dungeon flight carried over from the
    /// previous scene.
    /// </summary>
    void Start()
    {
        m_character = Config.instance.SelectedPlayCharacter;
        m_character.Teleport = false;

        m_trnfChar = transform;

        joystick = GameObject.Find("JoystickImg").GetComponent<CJoyStick>();

        m_nav = GetComponent<NavMeshAgent>();
        m_ani = GetComponent<Animator>();
        m_playerObject = GetComponent<CPlayerObject>();

        m_inGame = FindObjectOfType<InGame>();
        m_gameUI = m_inGame.gameUI;

        m_nav.enabled = false;
        m_nav.enabled = true;

        // The UI is located by fixed object names under "Canvas"; renaming any of these objects
        // makes Start throw.
        var trnfCanvas = GameObject.Find("Canvas").transform;

        var trnfPanelMenuRightBottom1 = trnfCanvas.FindChild("PanelMenuRightBottom1");
        var trnfPanelMenuRightBottom2 = trnfCanvas.FindChild("PanelMenuRightBottom2");
        var trnfPanelMenuRight = trnfCanvas.FindChild("PanelMenuRight");

        // NPC 퀘스트 받는 곳, 퀘스트 버튼
        var btnNpcTalk2 = trnfPanelMenuRightBottom1.FindChild("ButtonAction/Talk2").GetComponent<Button>();
        btnNpcTalk2.onClick.AddListener(OnNpcTalk);

        // 공격 버튼
        var btnAttack = trnfPanelMenuRightBottom2.FindChild("ButtonAction").GetComponent<Button>();
        btnAttack.onClick.AddListener(OnAttackEvent);

        // 스킬 버튼
        var btnSkill0 = trnfPanelMenuRightBottom2.FindChild("ButtonSkill0").GetComponent<Button>();
        btnSkill0.onClick.AddListener(() => OnSkillEvent(0));
        var btnSkill1 = trnfPanelMenuRightBottom2.FindChild("ButtonSkill1").GetComponent<Button>();
        btnSkill1.onClick.AddListener(() => OnSkillEvent(1));
        var btnSkill2 = trnfPanelMenuRightBottom2.FindChild("ButtonSkill2").GetComponent<Button>();
        btnSkill2.onClick.AddListener(() => OnSkillEvent(2));
        var btnSkill3 = trnfPanelMenuRightBottom2.FindChild("ButtonSkill3").GetComponent<Button>();
        btnSkill3.onClick.AddListener(() => OnSkillEvent(3));

        // 자동 전투 체크버튼
        m_toggleAuto = trnfPanelMenuRight.FindChild("ToggleAuto").GetComponent<Toggle>();
        m_toggleAuto.isOn = false;
        m_toggleAuto.onValueChanged.AddListener((bool bAuto) =>
        {
            // A first-play character cannot use auto battle: the toggle is forced off and a toast
            // is shown when the player tried to turn it on.
            if (Config.instance.SelectedPlayCharacter.IsFirstPlay)
            {
                m_toggleAuto.isOn = false;
                if (bAuto)
                {
                    m_gameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_163"], 0, ToastPosition.Center);
                }
            }

            // Using the toggle always ends the auto quests; AutoBattle then receives the toggle's
            // actual state, which is already off for a first-play character.
            m_character.AutoQuest = false;
            m_character.AutoDailyQuest = false;
            m_character.AutoSuppressionQuest = false;

            m_inGame.FollowBackCamera(false);
            AutoBattle(m_toggleAuto.isOn);
        });

        // Auto quest carried across a scene load restores the HUD and camera and remembers the
        // saved auto-move position.
        if (true == m_character.AutoQuest)
        {
            m_playerObject.SetHUDAutoMove();
            m_inGame.FollowBackCamera(true);
            m_vecAutoQuestPos = m_character.AutomovePosition;
        }

        // An auto move to another continent that was under way when the scene changed resumes once
        // loading ends.
        if (-1 != m_character.AutomoveContinentId)
        {
            m_gameUI.LoadingCtrl.OnEndLoadingScene += StartAutoMoveEndLoadingScene;
        }

        // A pending "fly at the end" without auto quest is consumed here and becomes a forced
        // flight into a dungeon after loading.
        if (m_character.AutoMoveEndFly && false == m_character.AutoQuest)
        {
            m_character.AutoMoveEndFly = false;
            m_gameUI.LoadingCtrl.OnEndLoadingScene += ForceFlyForEnterDungeon;
        }

        m_gameUI.SetVisibleMainQuestArrow(false == m_character.AutoQuest && 0 == m_character.Tradition);
        IsRidingSequence = false;
        IsFlyingSequence = false;

        m_location = InGameController.Inst.Location;

        // MoveChanged reports run start and stop to the server.
        m_playerObject.OnMoveStateChanged += this.MoveChanged;
    }

    private void StartAutoMoveEndLoadingScene()
    {
        Debug.Log("Continent ID :: " + m_character.ContinentId + " AutomoveContinentId :: " + m_character.AutomoveContinentId + " AutomovePosition :: " + m_character.AutomovePosition);

        // Unity's overloaded == makes a destroyed component compare equal to null, so a handler
        // left on the event after destruction returns here.
        if (null == this)
            return;

        // Stopping distance 3 is used for the resumed move. The handler removes itself so it runs
        // only once per subscription.
        AutoMoveTarget(m_character.AutomoveContinentId, m_character.AutomovePosition, 3, m_character.AutoMoveEndFly);

        m_gameUI.LoadingCtrl.OnEndLoadingScene -= StartAutoMoveEndLoadingScene;
    }

    void Update()
    {
        // Nothing runs until Start has found the joystick.
        if ( null == joystick)
            return;

        m_gameUI.UpdatePlayerOnMap(transform.position, transform.eulerAngles.y);

        // Cleanup of a dead or missing target runs before the CC and death checks, so the panel
        // closes even while the player cannot act.
        if (null != m_trnfTarget && m_trnfTarget.CompareTag("Dead"))
        {
            m_gameUI.CloseTargetInfo();
            m_bOpenTargetHp = false;

            m_trnfTarget = null;
            m_monsterObject = null;
            m_targetPlayer = null;
        }
        else if (false == joystick.Move && true == m_bOpenTargetHp && null == m_trnfTarget)
        {
            m_gameUI.CloseTargetInfo();
            m_bOpenTargetHp = false;

            m_monsterObject = null;
            m_targetPlayer = null;
        }

        // CC, death, a non-movable UI or the "Dead" tag stop all movement logic for this frame.
        if (m_bInCC || m_bIsDead || !m_gameUI.IsMovable || m_playerObject.bCC)
            return;

        if (tag == "Dead")
            return;

        // Any change in the UI's movable state cancels auto modes.
        if (m_bTempMovable != m_gameUI.IsMovable)
            StopAuto();

        if (m_bAutoMove)
        {
            AutoMove();
        }
        else if (!m_bAuto)
        {
            if (true == m_character.AutoQuest)
                CheckAutoQuest();
            else if (true == m_character.IsTeleport)
            {
                // A teleport flag starts auto battle once: AutoBattle sets m_bAuto, so later
                // frames skip this branch, and StopAuto clears the flag.
                m_toggleAuto.isOn = true;
                AutoBattle(true);
            }
            else
                ManualMove();
        }

        // Stored at the end so the next frame can detect a change.
        m_bTempMovable = m_gameUI.IsMovable;
    }

    private void MoveChanged(bool bRun)
    {
        // Running Changed
        if (true == bRun)
        {
            InGameController.Inst.SendHeroMoveStartEventBody(m_playerObject.AccountHeroData.AccountHeroId);
        }
        else
        {
            // On stopping, the final position is sent before the move-end event.
            InGameController.Inst.SendPlayerMovement(m_playerObject.AccountHeroData.AccountHeroId, m_trnfChar.position,
                m_trnfChar.eulerAngles.y, true);
            InGameController.Inst.SendHeroMoveEndEventBody(m_playerObject.AccountHeroData.AccountHeroId);
        }
    }

    IEnumerator AutoBattleCoroutine()
    {
        // One WaitForSeconds instance is reused for every iteration.
        var wait = new WaitForSeconds(0.1F);

        // m_bAuto is checked after each wait, so the loop ends on the first check after StopAuto
        // or StopAutoBattle clears it.
        while (m_bAuto)
        {
            OnAutoBattle();

            yield return wait;
        }
    }

    /// <summary>
    /// Runs or restarts the main quest automatically. An unfinished quest with a negative
    /// TargetContinentId is a special destination (story dungeon, daily dungeon, cursed dock,
    /// training, gold or exp dungeon, flight places) and is handled by the switch alone. Otherwise
    /// auto quest is toggled on or restarted, and the quest target is reached by teleport for
    /// Nonmove quests or by walking.
    /// </summary>
    public IEnumerator StartAutoQuest()
    {
        if (null == m_gameUI)
        {
            m_gameUI = FindObjectOfType<GameUI>();
        }

        if (!m_gameUI.IsMovable)
            yield break;

        // Each negative code is handled in the switch, and the coroutine ends after it.
        if (false == CompleteQuest() && 0 > m_character.MainQuest.TargetContinentId)
        {
            switch (m_character.MainQuest.TargetContinentId)
            {
                case -1:
                    // StoryDungeon가 있을 경우 해당 위치로 이동
                    StoryDungeon dungeon = null;
                    // The story dungeon is the first one, across continents, whose
                    // RequiredMainQuestId matches the current quest; entry needs PlayCount below
                    // EnterCount, and quest Type 6 selects difficulty 0, any other type difficulty
                    // 1.
                    for (int i = 0; i < Config.instance.ContinentList.Count; ++i)
                    {
                        dungeon = Config.instance.ContinentList[i].StoryDungeonList.Find(a => a.RequiredMainQuestId == m_character.MainQuestId);

                        if (null != dungeon)
                        {
                            if (dungeon.PlayCount < dungeon.EnterCount)
                            {
                                Config.instance.SelectedPlayCharacter.ContinentId = dungeon.ContinentId;
                                Config.instance.SelectedPlayCharacter.StoryDungeonId = dungeon.StoryDungeonId;

                                if (m_character.MainQuest.Type == 6)
                                {
                                    Config.instance.SelectedPlayCharacter.StoryDungeonDifficultyLevel = 0;
                                }
                                else
                                {
                                    Config.instance.SelectedPlayCharacter.StoryDungeonDifficultyLevel = 1;
                                }

                                m_gameUI.StartCoroutine("LoadScene", dungeon.SceneName);
                            }
                            else
                            {
                                m_gameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_017"], 0, ToastPosition.Center);
                                StopAuto();
                                yield break;
                            }

                            break;
                        }
                    }
                    break;

                case -2:
                    // DailyDungeon가 있을 경우 해당 위치로 이동
                    m_gameUI.GoToDailyDungeon();
                    break;

                case -3:
                    // CursedDock이 있을 경우 해당 위치로 이동
                    m_gameUI.GoToCursedDock();
                    break;

                case -4:
                    // SpecificTraining이 있을 경우 해당 위치로 이동
                    m_gameUI.GoToSpecificTraining();
                    break;

                // Gold and exp dungeons only check the first entry of their config lists.
                case -5:
                    //GoldDungeon
                    if (Config.instance.GoldDungeonList[0].PlayCount < Config.instance.GoldDungeonList[0].EnterCount)
                    {
                        m_gameUI.StartCoroutine("LoadScene", "GoldDungeon");
                    }
                    else
                    {
                        m_gameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_017"], 0, ToastPosition.Center);
                        StopAuto();
                        yield break;
                    }
                    break;

                case -6:
                    //ExpDungeon
                    if (Config.instance.ExpDungeonList[0].PlayCount < Config.instance.ExpDungeonList[0].EnterCount)
                    {
                        m_gameUI.StartCoroutine("LoadScene", "a01_pvp_01");
                    }
                    else
                    {
                        m_gameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_017"], 0, ToastPosition.Center);
                        StopAuto();
                        yield break;
                    }
                    break;

                case -7:
                    //아안쿠의 무덤
                    if (Config.instance.SelectedPlayCharacter.IsRiding)
                    {
                        // Riding must end before the forced move, so the coroutine waits until the
                        // unride has taken effect.
                        InGameController.Inst.SendUnRidePet();

                        yield return new WaitUntil(() => Config.instance.SelectedPlayCharacter.IsRiding == false);
                    }

                    StopAuto();

                    m_character.Teleport = true;

                    // Place id 1 is stored on both this component and the character, and
                    // ForceMovePlay eventually reaches InvokedOpenLoadingPanel, which enters place
                    // 1.
                    m_nForceMovePlaceId = 1;
                    Config.instance.SelectedPlayCharacter.ForceMovePlaceId = 1;
                    ForceMovePlay(true);

                    break;

                // The character walks to the position of link place 2 with stopping distance 0 and
                // is marked as on auto quest.
                case -8:
                    //교역선
                    if (m_character.IsFlying)
                    {
                        var xPos = Config.instance.LinkPlaceList.Find(a => a.PlaceId == 2).XPosition;
                        var yPos = Config.instance.LinkPlaceList.Find(a => a.PlaceId == 2).YPosition;
                        var zPos = Config.instance.LinkPlaceList.Find(a => a.PlaceId == 2).ZPosition;

                        AutoMoveTarget(Config.instance.LinkPlaceList.Find(a => a.PlaceId == 2).ContinentId, new Vector3(xPos, yPos, zPos), 0, false);
                        m_character.AutoQuest = true;
                    }
                    else
                    {
                        var xPos = Config.instance.LinkPlaceList.Find(a => a.PlaceId == 2).XPosition;
                        var yPos = Config.instance.LinkPlaceList.Find(a => a.PlaceId == 2).YPosition;
                        var zPos = Config.instance.LinkPlaceList.Find(a => a.PlaceId == 2).ZPosition;

                        AutoMoveTarget(Config.instance.LinkPlaceList.Find(a => a.PlaceId == 2).ContinentId, new Vector3(xPos, yPos, zPos), 0, false);

                        m_character.AutoQuest = true;
                    }

                    break;

                case -9:
                    m_gameUI.SendBossAnnihilationEnter();
                    break;

                case -10:
                    m_gameUI.SendCursedDockCreate();
                    break;

            }

            // Only an unfinished quest with a negative code ends here; every other case continues
            // below.
            yield break;
        }
        else
        {
            // When auto quest is already running it is switched off and the coroutine restarts
            // itself after 0.5 s; on that rerun AutoQuest is false, so the branch below turns it
            // on again from a clean state.
            if (true == m_character.AutoQuest) 
            {
                StopAuto();

                if (Config.instance.GameConfig.AutoQuestBaseSetting)
                {
                    m_gameUI.SetVisibleMainQuestArrow(false);
                }

                m_character.AutoQuest = false;
                m_inGame.FollowBackCamera(false);
                yield return new WaitForSeconds(0.5f);
                
                StartCoroutine("StartAutoQuest");
                yield break;
            }
            else
            {
                // Switching from auto battle to auto quest: auto battle and the toggle are turned
                // off before AutoQuest is set, because StopAuto would clear it.
                StopAuto();

                m_toggleAuto.isOn = false;

                m_character.AutoQuest = true;
                m_inGame.FollowBackCamera(!m_bAuto);

                m_gameUI.SetVisibleMainQuestBorder(true);
                m_gameUI.SetVisibleMainQuestArrow(false);
            }
        }

        // Nonmove quests teleport to the destination instead of walking, after any attack has
        // finished.
        if (MainQuestMoveType.Nonmove == (MainQuestMoveType)m_character.MainQuest.MoveType)
        {
            switch ((MainQuestType)m_character.MainQuest.Type)
            {
                case MainQuestType.TalkWithNpc:
                    {
                        yield return new WaitUntil(() => false == m_bAttack);

                        Continent continent = m_character.MainQuest.GetContinentByCompleteNpcId(m_character.MainQuest.CompleteNpcId);
                        Npc npc = continent.NpcList.Find(a => a.NpcId == m_character.MainQuest.CompleteNpcId);

                        var destination = new Vector3(npc.XPosition, npc.YPosition, npc.ZPosition);
                        // The destination is moved 2 units from the NPC in the direction of
                        // YRotation + 90 degrees: with YRotation 0 that is cos 90 = 0 and sin 90 =
                        // 1, so 2 units along +z.
                        destination += new Vector3(Mathf.Cos((npc.YRotation + 90) * Mathf.Deg2Rad) * 2, 0, Mathf.Sin((npc.YRotation + 90) * Mathf.Deg2Rad) * 2);
                        (m_inGame.Controller as InGameController).Teleport(continent.ContinentId, destination, transform.rotation.y);
                    }
                    break;

                case MainQuestType.KillMonster:
                case MainQuestType.HoldItem:
                    {
                        yield return new WaitUntil(() => false == m_bAttack);

                        Monster monster = Config.instance.MonsterList.Find(a => a.MonsterId == m_character.MainQuest.MonsterId);
                        // Main quest spawns are ContinentMonster entries with Type 1 in the
                        // quest's target continent for the quest monster's character id.
                        ContinentMonster continentmonster = Config.instance.ContinentList.Find(a => a.ContinentId == m_character.MainQuest.TargetContinentId).ContinentMonsterList.Find(b => b.MonsterCharacterId == monster.MonsterCharacterId && 1 == b.Type);
                        (m_inGame.Controller as InGameController).Teleport(m_character.MainQuest.TargetContinentId, new Vector3(continentmonster.XPosition, continentmonster.YPosition, continentmonster.ZPosition), transform.rotation.y);

                        // Stored as the auto-quest position.
                        m_vecAutoQuestPos = new Vector3(continentmonster.XPosition, continentmonster.YPosition, continentmonster.ZPosition);
                        
                    }
                    break;

                case MainQuestType.MoveTargetZone:
                    {
                        yield return new WaitUntil(() => false == m_bAttack);

                        (m_inGame.Controller as InGameController).Teleport(m_character.MainQuest.TargetContinentId, new Vector3(m_character.MainQuest.TargetXPosition, m_character.MainQuest.TargetYPosition, m_character.MainQuest.TargetZPosition), transform.rotation.y);

                    }
                    break;
            }

            yield break;
        }

        // 퀘스트 미완료 몬스터/아이템 획득에 대해서만 처리
        if (false == CompleteQuest() && null != m_character.MainQuest)
        {
            // Walking path for unfinished kill, item and zone quests; the move uses stopping
            // distance 0 for monsters and the default 3 for zones.
            switch ((MainQuestType)m_character.MainQuest.Type)
            {
                case MainQuestType.KillMonster:
                case MainQuestType.HoldItem:
                    {
                        yield return new WaitUntil(() => false == m_bAttack);

                        Monster monster = Config.instance.MonsterList.Find(a => a.MonsterId == m_character.MainQuest.MonsterId);
                        ContinentMonster continentmonster = Config.instance.ContinentList.Find(a => a.ContinentId == m_character.MainQuest.TargetContinentId).ContinentMonsterList.Find(b => b.MonsterCharacterId == monster.MonsterCharacterId && 1 == b.Type);
                        AutoMoveTarget(m_character.MainQuest.TargetContinentId, new Vector3(continentmonster.XPosition, continentmonster.YPosition, continentmonster.ZPosition), 0);

                        m_vecAutoQuestPos = new Vector3(continentmonster.XPosition, continentmonster.YPosition, continentmonster.ZPosition);
                        m_trnfTarget = null;
                        // If the character is flying, auto battle starts when the flying lift
                        // sequence ends, through FlightEndAutoBattle, which unsubscribes itself.
                        m_playerObject.OnEndFlyingLiftSequence += FlightEndAutoBattle;
                    }
                    break;

                case MainQuestType.MoveTargetZone:
                    {
                        yield return new WaitUntil(() => false == m_bAttack);
                        AutoMoveTarget(m_character.MainQuest.TargetContinentId, new Vector3(m_character.MainQuest.TargetXPosition, m_character.MainQuest.TargetYPosition, m_character.MainQuest.TargetZPosition));
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Starts the daily quest: finds a Type 2 spawn of the current round's monster in the first
    /// continent whose required chapter does not exceed the quest's chapter, waits for any attack
    /// to finish, resets auto state, then teleports or walks there.
    /// </summary>
    public IEnumerator StartAutoDailyQuest(bool isTeleport)
    {
        DailyQuest quest = m_character.DailyQuest;
        Monster monster = Config.instance.MonsterList.Find(a => a.MonsterId == quest.CurrentRound.MonsterId);
        List<Continent> continentList = Config.instance.ContinentList.FindAll(a => a.EnterRequiredMainChapterId <= quest.ChapterId);
        ContinentMonster continentMonster = null;

        for (int i = 0; i < continentList.Count; i++)
        {
            continentMonster = continentList[i].ContinentMonsterList.Find(a => a.MonsterCharacterId == monster.MonsterCharacterId && a.Type == 2);
            if (continentMonster != null)
                break;
        }

        yield return new WaitUntil(() => false == m_bAttack);

        // AutoDailyQuest is set after StopAuto because StopAuto clears it.
        StopAuto();

        m_toggleAuto.isOn = false;

        m_character.AutoDailyQuest = true;

        m_trnfTarget = null;

        // isTeleport comes from the caller (the UI's teleport flag) and chooses teleport over
        // walking.
        if (isTeleport)
        {
            m_gameUI.Teleport(continentMonster.ContinentId, new Vector3(continentMonster.XPosition, continentMonster.YPosition, continentMonster.ZPosition), Config.instance.SelectedPlayCharacter.TeleportRotationY);
        }
        else
        {
            AutoMoveTarget(continentMonster.ContinentId, new Vector3(continentMonster.XPosition, continentMonster.YPosition, continentMonster.ZPosition));
        }

        m_vecAutoQuestPos = new Vector3(continentMonster.XPosition, continentMonster.YPosition, continentMonster.ZPosition);
        m_gameUI.SetVisibleSubQuestBorder(true);
    }

    /// <summary>
    /// Same flow as StartAutoDailyQuest for the suppression quest, using Type 3 spawns and the
    /// AutoSuppressionQuest flag.
    /// </summary>
    public IEnumerator StartAutoSuppressionQuest(bool isTeleport)
    {
        SuppressionQuest quest = m_character.SuppressionQuest;
        Monster monster = Config.instance.MonsterList.Find(a => a.MonsterId == quest.CurrentRound.MonsterId);
        List<Continent> continentList = Config.instance.ContinentList.FindAll(a => a.EnterRequiredMainChapterId <= quest.ChapterId);
        ContinentMonster continentMonster = null;

        for (int i = 0; i < continentList.Count; i++)
        {
            continentMonster = continentList[i].ContinentMonsterList.Find(a => a.MonsterCharacterId == monster.MonsterCharacterId && a.Type == 3);
            if (continentMonster != null)
                break;
        }

        yield return new WaitUntil(() => false == m_bAttack);

        StopAuto();

        m_toggleAuto.isOn = false;

        m_character.AutoSuppressionQuest = true;

        m_trnfTarget = null;

        if (isTeleport)
        {
            m_gameUI.Teleport(continentMonster.ContinentId, new Vector3(continentMonster.XPosition, continentMonster.YPosition, continentMonster.ZPosition), Config.instance.SelectedPlayCharacter.TeleportRotationY);
        }
        else
        {
            AutoMoveTarget(continentMonster.ContinentId, new Vector3(continentMonster.XPosition, continentMonster.YPosition, continentMonster.ZPosition));
        }

        m_vecAutoQuestPos = new Vector3(continentMonster.XPosition, continentMonster.YPosition, continentMonster.ZPosition);
        m_gameUI.SetVisibleSubQuestBorder(true);
    }

    /// <summary>
    /// Per-frame auto-quest check used while auto battle is off. Once the main quest counts as
    /// complete it walks to the completion NPC and stops the target search. When flying it arranges
    /// for the NPC talk to start after landing.
    /// </summary>
    private void CheckAutoQuest()
    {
        if (m_bAttack)
            return;

        // 조이스틱 체크 시 자동 퀘스트 취소 필요함
        if (joystick.Move)
        {
            // Joystick input cancels auto quest.
            StopAuto();
            return;
        }

        if (null != m_character.MainQuest && CompleteQuest())
        {
            Continent continent = m_character.MainQuest.GetContinentByCompleteNpcId(m_character.MainQuest.CompleteNpcId);
            Npc npc = continent.NpcList.Find(a => a.NpcId == m_character.MainQuest.CompleteNpcId);

            // The NavMeshAgent destination is read before AutoMoveTarget starts its coroutine and
            // compared after it. An unchanged destination, or an old one that is NaN or infinite,
            // skips the flight hook.
            var destinationOld = m_nav.destination;
            AutoMoveTarget(continent.ContinentId, new Vector3(npc.XPosition, npc.YPosition, npc.ZPosition));
            StopCoroutine("AutoFindNewTarget");
            m_bAutoFindTarget = false;
            if (destinationOld == m_nav.destination ||
                float.IsNaN(destinationOld.x) || float.IsInfinity(destinationOld.x))
                return;

            if (m_character.IsFlying)
            {
                m_playerObject.OnEndFlyingLiftSequence += FlightEndNpcTalk;
            }
        }
    }

    /// <summary>
    /// Reports whether the main quest objective is met: kill and item quests compare their counts
    /// with the configured MonsterCount or ItemCount (10 kills of 10 is complete), and zone-style
    /// quests use ObjectiveCompleted. A missing quest or any other type gives false.
    /// </summary>
    private bool CompleteQuest()
    {
        if (null == m_character.MainQuest)
            return false;

        bool bClear = false;

        switch ((MainQuestType)m_character.MainQuest.Type)
        {
            case MainQuestType.TalkWithNpc:
                if (!m_character.MainQuest.ObjectiveCompleted)
                    bClear = true;
                break;

            case MainQuestType.KillMonster:
                if (m_character.MainQuest.MonsterKilledCount >= Config.instance.SelectedPlayCharacter.MainQuest.MonsterCount)
                    bClear = true;
                break;

            case MainQuestType.HoldItem:
                if (m_character.MainQuest.HoldItemCount >= Config.instance.SelectedPlayCharacter.MainQuest.ItemCount)
                    bClear = true;
                break;

            case MainQuestType.MoveTargetZone:
            case MainQuestType.CompleteStoryDungeonExplore:
            case MainQuestType.MoveTargetZoneFly:
                if (m_character.MainQuest.ObjectiveCompleted)
                    bClear = true;
                break;

            default:
                break;
        }

        return bClear;
    }

    /// <summary>
    /// Common reset for every auto mode: it stops digging, auto-battle ticks and running, clears
    /// the target, every auto and teleport flag, the auto-move destination, the reserved skill and
    /// the quest borders. It also shows the variety market as bShowVarietyMarket says and clears
    /// the agent path. Unlike StopDigging it does not clear the mineral instance id.
    /// </summary>
    public void StopAuto(bool bShowVarietyMarket = false)
    {
        Debug.Log("Stop");

        m_bInDigging = false;
        if (m_inGame is GouthanMineView)
            (m_inGame as GouthanMineView).ClearMiningProgress();

        m_ani.SetBool("dig", false);
        StopCoroutine("StartDigging");

        m_nav.stoppingDistance = 0f;
        ResetAllAnimatorParameter();

        StopCoroutine("AutoBattleCoroutine");

        m_playerObject.Running = false;
        // When auto battle is being maintained, the toggle, the HUD and the attack-button flag
        // stay as they are so it can be restarted.
        if (!m_bAutoBattle)
        {
            m_bAttackButton = false;
            m_toggleAuto.isOn = false;
            m_playerObject.SetHUDStopAuto();
        }
        m_trnfTarget = null;

        m_bAuto = false;
        m_bAutoMove = false;
        m_character.AutoQuest = false;
        m_character.AutoDailyQuest = false;
        m_character.AutoSuppressionQuest = false;
        m_character.IsTeleport = false;

        m_inGame.FollowBackCamera(false);

        m_bUseSkill = false;

        // Clearing the destination continent also stops Start from resuming a cross-continent move
        // after the next scene load.
        m_character.AutomoveContinentId = -1;
        m_character.AutoMoveEndFly = false;

        m_gameUI.SetVisibleMainQuestBorder(false);
        m_gameUI.SetVisibleSubQuestBorder(false);
        m_gameUI.SetVisibleMainQuestArrow(0 == m_character.Tradition);

        m_nRsvSkillIdx = -1;

        m_character.SelectedFlyDungeon = 0;

        m_gameUI.ShowVarietyMarket(bShowVarietyMarket);

        // The path is kept during a flying sequence so that sequence's movement is not cut.
        if (!IsFlyingSequence)
            m_nav.ResetPath();
    }

    /// <summary>
    /// Ends digging only; auto modes are untouched and the mineral instance id is reset, so a later
    /// completion has nothing to send.
    /// </summary>
    public void StopDigging()
    {
        m_bInDigging = false;
        if (m_inGame is GouthanMineView)
            (m_inGame as GouthanMineView).ClearMiningProgress();

        m_lnMineralInstanceId = 0;

        m_ani.SetBool("dig", false);
        StopCoroutine("StartDigging");
    }

    public void StopCollectingSmoke()
    {
        m_bInCollecting = false;
        if (m_inGame is GouthanMineView)
            (m_inGame as GouthanMineView).ClearMiningProgress();

        m_lnMineralInstanceId = 0;

        m_playerObject.IsCollecting = false;
        StopCoroutine("StartSmokeCollecting");
    }

    /// <summary>
    /// Ends auto move without stopping auto battle, coroutines or the agent path; only the stopping
    /// distance, HUD, flag, destination continent and run animation are reset.
    /// </summary>
    public void StopAutoMove()
    {
        m_nav.stoppingDistance = 0f;
        m_playerObject.SetHUDStopAuto();
        m_bAutoMove = false;
        m_character.AutomoveContinentId = -1;

        m_ani.SetBool("run", false);
    }


    /// <summary>
    /// Ends auto move and all auto quests but leaves auto battle and the target as they are.
    /// </summary>
    public void StopAutoQuest()
    {
        m_ani.SetBool("run", false);
        ResetAllAnimatorParameter();

        m_nav.stoppingDistance = 0f;
        m_character.AutomoveContinentId = -1;
        m_playerObject.SetHUDStopAuto();
        m_bAutoMove = false;
        m_character.AutoQuest = false;
        m_character.AutoDailyQuest = false;
        m_character.AutoSuppressionQuest = false;
        m_character.IsTeleport = false;

        m_inGame.FollowBackCamera(false);

        m_gameUI.SetVisibleMainQuestBorder(false);
        m_gameUI.SetVisibleSubQuestBorder(false);
        m_gameUI.SetVisibleMainQuestArrow(0 == m_character.Tradition);
    }

    /// <summary>
    /// Ends auto battle only; auto move and quest flags stay.
    /// </summary>
    public void StopAutoBattle()
    {
        m_playerObject.SetHUDStopAuto();

        m_toggleAuto.isOn = false;

        m_bAuto = false;
        ResetAllAnimatorParameter();
        StopCoroutine("AutoBattleCoroutine");
    }

    /// <summary>
    /// Gold-dungeon target search, run once per second while auto-moving and alive. Mobs within
    /// m_nTargetDistance (used as a plain radius) are ranked by NavMesh path length, and the
    /// shortest becomes the target and the new auto-move position.
    /// </summary>
    IEnumerator AutoFindPath()
    {
        var wait = new WaitForSeconds(1);

        m_bAutoFindTarget = true;

        while (true)
        {
            if (m_bIsDead || !m_bAutoMove)
                break;

            var layermask = LayerMask.NameToLayer("Mob");

            Collider[] cols = Physics.OverlapSphere(m_trnfChar.position, m_nTargetDistance, 1 << layermask);

            var minPathDistance = float.MaxValue;

            for (int i = 0; i < cols.Length; ++i)
            {
                if (cols[i].CompareTag("Mob") == false || cols[i].transform == this.transform)
                    continue;

                NavMeshPath path = new NavMeshPath();
                var pathDistance = 0f;
                m_nav.CalculatePath(cols[i].transform.position, path);

                // The length is the sum of squared segment lengths: segments of 3 and 4 give 9 +
                // 16 = 25, not 7, which ranks paths differently from true length.
                for (int j = 1; j < path.corners.Length; ++j)
                {
                    pathDistance += Vector3.SqrMagnitude(path.corners[j - 1] - path.corners[j]);
                }

                if (pathDistance < minPathDistance)
                {
                    minPathDistance = pathDistance;
                    m_trnfTarget = cols[i].transform;
                }
            }

            // When no mob is found the previous target stays. A found target forces the panel to
            // reopen on the next attack.
            if (null != m_trnfTarget)
            {
                m_character.AutomovePosition = m_trnfTarget.position;

                m_monsterObject = m_trnfTarget.GetComponent<CMonsterObject>();
                m_bOpenTargetHp = false;
            }

            yield return wait;
        }

        m_bAutoFindTarget = false;
    }

    /// <summary>
    /// Once-per-second nearest-target search used while auto-moving, optionally limited to one
    /// MonsterId. It ends on death, when auto move stops, or when the auto main quest is complete.
    /// </summary>
    IEnumerator AutoFindNewTarget(int nTargetId)
    {
        var wait = new WaitForSeconds(1);

        m_bAutoFindTarget = true;

        while (true)
        {
            if (m_bIsDead || !m_bAutoMove || (true == m_character.AutoQuest && true == CompleteQuest()))       // 퀘스트 처리가 있으므로 예외 처리
                break;

            // The distance is squared as FindTarget expects.
            m_trnfTarget = FindTarget(Mathf.Pow(m_nTargetDistance, 2), nTargetId);

            if (null != m_trnfTarget)
            {
                m_character.AutomovePosition = m_trnfTarget.position;

                m_monsterObject = m_trnfTarget.GetComponent<CMonsterObject>();
                m_bOpenTargetHp = false;
            }

            yield return wait;
        }

        m_bAutoFindTarget = false;
    }

    private void OnNpcTalk()
    {
        if (null == m_npcControl)
            return;

        m_npcControl.OpenNpcPopup();
    }

    /// <summary>
    /// Restores HP and clears the death flag; the "Dead" tag and animator state are not changed
    /// here.
    /// </summary>
    public void HeroRevive(int nHp)
    {
        m_bAttackButton = false;

        m_character.Hp = nHp;
        m_character.HpBar = nHp;

        m_bIsDead = false;
    }

    #region Quest Methods

    /// <summary>
    /// Flying-lift end handler: ignored while still flying. After landing within 4 units (squared
    /// distance below 16) of the completion NPC on the same continent, auto stops and the talk
    /// starts. It always unsubscribes itself after landing.
    /// </summary>
    public void FlightEndNpcTalk(bool bFlying)
    {
        if (true == bFlying)
            return;

        Continent continent = m_character.MainQuest.GetContinentByCompleteNpcId(m_character.MainQuest.CompleteNpcId);
        Npc npc = continent.NpcList.Find(a => a.NpcId == m_character.MainQuest.CompleteNpcId);

        var pos = new Vector3(npc.XPosition, transform.position.y, npc.ZPosition);

        if (continent.ContinentId == m_character.ContinentId && 16f > Vector3.SqrMagnitude(transform.position - pos))
        {
            // The NPC name is "npc_" plus the id formatted "000#": id 12 gives "npc_0012" and
            // 12345 gives "npc_12345".
            var name = "npc_" + m_character.MainQuest.CompleteNpcId.ToString("000#");
            StopAuto();
            StartCoroutine(StartNpcTalk(name));
            m_playerObject.SetHUDStopAuto();
        }

        m_playerObject.OnEndFlyingLiftSequence -= FlightEndNpcTalk;
    }

    /// <summary>
    /// Starts auto battle when the flying lift sequence ends on the ground, then unsubscribes.
    /// </summary>
    public void FlightEndAutoBattle(bool bFlying)
    {
        if (true == bFlying)
            return;

        AutoBattle(true);
        m_playerObject.OnEndFlyingLiftSequence -= FlightEndAutoBattle;
    }

    /// <summary>
    /// Hides the quest arrow and opens the NPC dialogue after half a second.
    /// </summary>
    private IEnumerator StartNpcTalk(string sName)
    {
        m_gameUI.SetVisibleMainQuestArrow(false);

        yield return new WaitForSeconds(0.5f);

        m_gameUI.OnNpcDialogue(sName);
    }

    #endregion

    #region Mineral Methods

    /// <summary>
    /// Prepares digging a Gouthan mine mineral: it ends riding and auto modes, remembers the
    /// mineral, then walks into range or just faces it. Digging itself starts in StartDig.
    /// </summary>
    public void DigMineral(Transform trnf, int nMineralId, long lnInstanceId)
    {
        GouthanMineMineral mineral = Config.instance.GouthanMine.GouthanMineMineralList.Find(a => a.MineralId == nMineralId);

        EndRidePet();
        StopAuto();

        var pos = trnf.position;
        pos.y = transform.position.y;

        m_trnfMineral = trnf;
        m_lnMineralInstanceId = lnInstanceId;
        m_nMineralId = nMineralId;

        // Set after StopAuto, which clears it.
        m_bInDigging = true;

        // The walk stops 1 unit inside MiningRange, so the later range check passes on arrival.
        if (Vector3.Distance(transform.position, pos) > mineral.MiningRange)
        {
            AutoMoveTarget(m_character.ContinentId, trnf.position, mineral.MiningRange - 1f);
            return;
        }

        transform.LookAt(pos);
    }

    /// <summary>
    /// Begins the dig animation and the timer; StopAuto runs first because it clears the digging
    /// flag and stops this same coroutine.
    /// </summary>
    public void StartDig()
    {
        StopAuto();

        m_bInDigging = true;

        m_ani.SetBool("dig", true);

        StartCoroutine("StartDigging", m_nMineralId);
    }

    public void CompleteDig()
    {
        m_ani.SetBool("dig", false);
        StopCoroutine("StartDigging");

        m_bInDigging = false;
    }

    /// <summary>
    /// Waits MiningDuration plus one second, then ends the animation and reports completion for the
    /// remembered instance id.
    /// </summary>
    IEnumerator StartDigging(int nMineralId)
    {
        GouthanMineMineral mineral = Config.instance.GouthanMine.GouthanMineMineralList.Find(a => a.MineralId == nMineralId);

        yield return new WaitForSeconds(mineral.MiningDuration + 1);

        m_ani.SetBool("dig", false);

        (m_inGame.Controller as GouthanMineController).SendGouthanMineMiningComplete(m_lnMineralInstanceId);
    }



    /// <summary>
    /// Starts collecting from a mineral arrangement: the arrangement's mineral gives the range, any
    /// running collection is stopped, auto modes reset and the character faces the target. Out of
    /// range, it walks there and AutoMove's collecting branch sends the start request on arrival.
    /// In range, it ends riding and sends the start request now.
    /// </summary>
    public void CollectSmoke(Transform trnf, int nArrangeId, long lnInstanceId)
    {
        GouthanMineMineralArrange arrange = Config.instance.GouthanMine.GouthanMineMineralArrangeList.Find(ma => ma.ArrangeId == nArrangeId);
        GouthanMineMineral mineral = Config.instance.GouthanMine.GouthanMineMineralList.Find(a => a.MineralId == arrange.MineralId);

        if (m_bInCollecting)
        {
            StopCollectingSmoke();
        }

        StopAuto();

        var pos = trnf.position;
        pos.y = transform.position.y;

        m_trnfMineral = trnf;
        m_lnMineralInstanceId = lnInstanceId;
        m_nMineralArrangeId = nArrangeId;
        m_nMineralId = mineral.MineralId;

        m_bInCollecting = true;
        transform.LookAt(pos);

        if (Vector3.Distance(transform.position, pos) > mineral.MiningRange)
        {
            // The flag is set immediately; AutoMoveTargetCoroutine sets it only after a frame.
            m_bAutoMove = true;
            AutoMoveTarget(m_character.ContinentId, trnf.position, mineral.MiningRange - 1f);
            return;
        }

        Debug.Log("Send From PlayerControl");

        if(m_character.IsRiding)
            EndRidePet();

        (m_inGame.Controller as GouthanMineController).SendGouthanMineMiningStart(nArrangeId, lnInstanceId);
    }



    /// <summary>
    /// Starts the collect timer; the server start request is not sent here.
    /// </summary>
    public void StartSmokeCollect()
    {
        StopAuto();

        m_bInCollecting = true;
        m_playerObject.IsCollecting = true;

        StartCoroutine("StartSmokeCollecting", m_nMineralId);
    }

    public void CompleteSmokeCollect()
    {
        m_playerObject.IsCollecting = false;
        StopCoroutine("StartSmokeCollecting");

        m_playerObject.PlayCompleteEffect("Collector_cast02");

        m_bInCollecting = false;
    }

    /// <summary>
    /// Waits MiningDuration plus one second; completion is reported only if collecting was not
    /// cancelled meanwhile, since StopCollectingSmoke and CompleteSmokeCollect clear IsCollecting.
    /// </summary>
    public IEnumerator StartSmokeCollecting(int nMineralId)
    {
        GouthanMineMineral mineral = Config.instance.GouthanMine.GouthanMineMineralList.Find(a => a.MineralId == nMineralId);

        yield return new WaitForSeconds(mineral.MiningDuration + 1);

        if (true == m_playerObject.IsCollecting)
        {
            m_playerObject.IsCollecting = false;
            (m_inGame.Controller as GouthanMineController).SendGouthanMineMiningComplete(m_lnMineralInstanceId);
        }
    }

    #endregion

    public void RefreshMoveSpeed()
    {
        m_playerObject.RefreshMoveSpeed();
    }

    /// <summary>
    /// Maps the buff skill type to its flag; other types are ignored.
    /// </summary>
    public void UseBuffSkill(bool bUse, int nType)
    {
        if ((int)HeroSkillType.MouthOfDragon == nType)
            m_bAttackBuff = bUse;
        else if ((int)HeroSkillType.DragonShield == nType)
            m_bDefenceBuff = bUse;
        else if ((int)HeroSkillType.DragonBlood == nType)
            m_bCriticalBuff = bUse;
    }

    public void ResetBuffSkill()
    {
        m_bAttackBuff = false;
        m_bDefenceBuff = false;
        m_bCriticalBuff = false;
    }


    #region Pet

    /// <summary>
    /// Requests riding the activated pet and returns a status: 1 when no pet is activated or it is
    /// not ridable, 2 while digging or collecting, 3 while attacking, 4 while a ride request is
    /// pending, 0 when the request was sent.
    /// </summary>
    public int StartRidePet()
    {
        var pet = Config.instance.SelectedPlayCharacter.EquippedPetList.Find(a => a.HeroPet.AccountHeroPetId == Config.instance.SelectedPlayCharacter.ActivatedAccountHeroPetId);

        if (null != pet)
        {
            if (false == pet.HeroPet.Pet.Ridable)
                return 1;
        }
        else
        {
            return 1;
        }

        if (m_playerObject.IsDigging)
            return 2;

        if (m_playerObject.IsCollecting)
            return 2;

        if (m_bAttack)
            return 3;

        if (IsRidingSequence)
            return 4;

        // Marked before sending so a second call returns 4 until the flag is cleared.
        IsRidingSequence = true;
        InGameController.Inst.SendRidePet();

        return 0;
        // 요청 성공 시 EventHandling Part 에서 SetHUDRideOn 을 진행한다.
    }

    /// <summary>
    /// Only sends the unride request when the character is riding.
    /// </summary>
    public void EndRidePet()
    {
        if (!m_character.IsRiding)
            return;

        InGameController.Inst.SendUnRidePet();

        // 요청 성공 시 EventHandling Part 에서 SetHUDRideOn 을 진행한다.
    }

    #endregion

    /// <summary>
    /// Revival is delayed by one second through Invoke by method name.
    /// </summary>
    public void RevivePlayerAfterClear()
    {
        Invoke("InvokeRevivePlayerAfterClear", 1f);
    }

    private void InvokeRevivePlayerAfterClear()
    {
        // Revives with full HP only if the player object is still dead.
        var cPlayerObject = GetComponent<CPlayerObject>();
        if (true == cPlayerObject.Dead)
        {
            cPlayerObject.ReviveHero(cPlayerObject.AccountHeroData.MaxHp);
        }
    }

    /// <summary>
    /// Joystick movement, ignored while attacking or after an attack or skill press. It stops
    /// digging and collecting, drops the target, then drives the NavMeshAgent velocity in a
    /// camera-relative direction snapped to one of 16 sectors. Position is sent to the server at
    /// most every 0.125 s and the character turns smoothly. Without input it stops moving.
    /// </summary>
    private void ManualMove()
    {
        // 조이스틱을 사용하여 이동한다. 자동이동 상황에서는 무시
        if (joystick.Move && false == m_bAttack && false == m_bAttackButton)
        {
            if(m_bInDigging)
                StopDigging();

            if(m_bInCollecting)
                StopCollectingSmoke();

            // m_bAttackButton is already known to be false here, so the target is always dropped
            // when there is one.
            if (null != m_trnfTarget && false == m_bAttackButton)
            {
                m_trnfTarget = null;
                m_monsterObject = null;
            }

            Vector3 motion = moveVector3(joystick.GetAngle());
            // The sector direction is turned into camera space and flattened, so joystick up means
            // away from the camera.
            motion = Camera.main.transform.TransformDirection(motion);
            motion.y = 0;
            motion.Normalize();

            // Setting velocity directly bypasses path following and moves at the agent's
            // configured speed.
            m_nav.velocity = motion * m_nav.speed;

            if (m_fmoveTime + 0.125f < Time.time)
            {
                InGameController.Inst.SendPlayerMovement(m_playerObject.AccountHeroData.AccountHeroId, m_trnfChar.position, m_trnfChar.eulerAngles.y, true);
                m_fmoveTime = Time.time;
            }

            if (Vector3.zero != motion)
            {
                Quaternion from = transform.rotation;
                Quaternion to = Quaternion.LookRotation(motion);

                // The lerp factor is 20 times the frame time, about 0.33 at 60 frames per second,
                // so the turn takes a few frames.
                m_trnfChar.rotation = Quaternion.Lerp(from, to, 20 * Time.deltaTime);
            }
            m_playerObject.Running = true;
        }
        else if (!m_bAttackButton)
        {
            // Holding the attack button keeps ManualMove from stopping movement.
            StopManualMove();
        }
    }

    /// <summary>
    /// Sends the final position once when running stops. It also restarts a maintained auto battle
    /// whose toggle is still on.
    /// </summary>
    public void StopManualMove()
    {
        if (m_playerObject.Running)
        {
            InGameController.Inst.SendPlayerMovement(m_playerObject.AccountHeroData.AccountHeroId, m_trnfChar.position, m_trnfChar.eulerAngles.y, true);
            m_playerObject.Running = false;            
        }
        // UI호사 자동사냥을 켜둔 상황, 레벨업 이후 퀘스트가 완료되어 퀘스트 아이콘이 뜰 경우 자동은 false가 되었으나 토글을 끄지 못한 상황
        if (1 == PlayerPrefs.GetInt("MaintainAutoBattleId", 0) && m_bAutoBattle && m_toggleAuto.isOn)
            {
                // The flag is cleared before AutoBattle(true) so this restart happens only once;
                // OnAutoBattle sets it again on its next tick.
                m_bAutoBattle = false;
                AutoBattle(true);
            }
    }
    
    /// <summary>
    /// Per-frame driver of NavMeshAgent auto-move. Joystick input or an invalid or partial path
    /// cancels it. During auto battle it keeps one target search running and follows the target.
    /// During collecting it waits for arrival and starts mining. For quests it follows quest
    /// monsters, reports position, and on arrival handles flying, quest follow-ups, a reserved
    /// skill or illustration moves.
    /// </summary>
    private void AutoMove()
    {
        if (m_bAttack)
            return;

        // 조이스틱 체크 시 자동이동 취소
        if (joystick.Move)
        {
            // The joystick cancel closes the panel and reports the move end before StopAuto.
            m_gameUI.CloseTargetInfo();
            m_bOpenTargetHp = false;

            m_bUseSkill = false;

            MoveChanged(false);

            StopAuto();
            
            return;
        }

        // A path that cannot reach the destination aborts every auto mode.
        if (m_nav.pathStatus == NavMeshPathStatus.PathInvalid || m_nav.pathStatus == NavMeshPathStatus.PathPartial)
        {
            StopAuto();
            return;
        }


        // 이전에 스킬 키다운을 했을 경우 초기화
        if (m_bUseSkill)
            m_bUseSkill = false;

        // false일 경우에는 자동사냥이 true일 경우에는 퀘스트 이동입니다.
        if (!m_bAuto && !m_bAutoBattle)
        {
            // The auto-move HUD is shown only when neither auto battle nor maintained auto battle
            // is active.
            m_playerObject.SetHUDAutoMove();
        }

        // 타겟을 검색해서 추가이동합니다.
        if (m_bAuto)
        {
            if (false == m_bAutoFindTarget)
            {
                // Gold dungeons rank targets by path length, elsewhere by straight distance with
                // no monster filter.
                if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.GoldDungeon)
                    StartCoroutine("AutoFindPath");
                else
                    StartCoroutine("AutoFindNewTarget", 0);
            }

            // 이동경로가 다를 경우 새로운 경로 계산
            if (null != m_trnfTarget && m_oldTargetPosition != m_trnfTarget.position)
            {
                // The destination is refreshed only when the target has moved since the last
                // assignment.
                m_nav.destination = m_trnfTarget.position;
                m_oldTargetPosition = m_trnfTarget.position;
            }
        }
        // 채집중인 상태인 경우, 목적지가 구조물이기 때문에 광물이 파괴된 상황을 위해 예외 처리
        else if (m_bInCollecting)
        {
            if (m_fmoveTime + 0.125f < Time.time)
            {
                InGameController.Inst.SendPlayerMovement(m_playerObject.AccountHeroData.AccountHeroId, m_trnfChar.position, m_trnfChar.eulerAngles.y, true);
                m_fmoveTime = Time.time;
            }

            // On arrival the mineral is checked again; if it is gone or still beyond MiningRange -
            // 1 the method returns and tries again next frame.
            if (m_nav.remainingDistance <= m_nav.stoppingDistance)
            {
                if (null == m_trnfMineral || Vector3.Distance(transform.position, m_trnfMineral.position) > Config.instance.GouthanMine.GouthanMineMineralList.Find(a => a.MineralId == m_nMineralId).MiningRange - 1f)
                {
                    return;
                }
                m_nav.stoppingDistance = 0;
                m_nav.ResetPath();

                m_playerObject.Running = false;
                m_bAutoMove = false;

                m_inGame.FollowBackCamera(false);

                Debug.Log("Send From PlayerMovement");

                if (m_character.IsRiding)
                    EndRidePet();

                (m_inGame.Controller as GouthanMineController).SendGouthanMineMiningStart(m_nMineralArrangeId, m_lnMineralInstanceId);
            }

            return;
        }

        // Unfinished kill or item main quests, and any daily or suppression quest in progress,
        // keep searching for their monster through MoveQuestMonster.
        if (m_character.AutoQuest  && false == CompleteQuest())
        {
            if (MainQuestType.KillMonster == (MainQuestType)m_character.MainQuest.Type || MainQuestType.HoldItem == (MainQuestType)m_character.MainQuest.Type)
            {
                MoveQuestMonster(m_character.MainQuest.MonsterId);
            }
        }

        if(m_character.AutoDailyQuest)
        {
            var quest = m_character.DailyQuest;
            MoveQuestMonster(quest.CurrentRound.MonsterId);
        }
        if (m_character.AutoSuppressionQuest)
        {
            var quest = m_character.SuppressionQuest;
            MoveQuestMonster(quest.CurrentRound.MonsterId);
        }

        // 현재 좌표를 서버에게 알림
        if (Time.time - m_fmoveTime > 0.125f)
        {
            // Position is reported at most every 0.125 s.
            InGameController.Inst.SendPlayerMovement(m_playerObject.AccountHeroData.AccountHeroId, m_trnfChar.position, m_trnfChar.eulerAngles.y, true);
            m_fmoveTime = Time.time;
        }

        // Arrival needs three things: remaining distance within the stopping distance, the XZ
        // position within 10 units of AutomovePosition, and no path or zero velocity. An offset of
        // 6 and 8 gives a squared distance of 100, which is not below 100, so it is not yet
        // arrival.
        if (!m_nav.pathPending)
        {
            Vector3 pos2d = new Vector3(transform.position.x, 0, transform.position.z);
            Vector3 automovePosition2d = new Vector3(m_character.AutomovePosition.x, 0, m_character.AutomovePosition.z);
            // 목표지점에 도달하였는지만 판단. 구조물 및 지형지물에 띄워진 경우 체크 불가함
            if (m_nav.remainingDistance <= m_nav.stoppingDistance)
            {
                if ((pos2d - automovePosition2d).sqrMagnitude < 10f * 10f)
                {
                    if (!m_nav.hasPath || m_nav.velocity.sqrMagnitude == 0f)
                    {
                        m_nav.stoppingDistance = 0f;
                        m_nav.ResetPath();

                        m_playerObject.Running = false;
                        m_bAutoMove = false;

                        m_inGame.FollowBackCamera(false);

                        // 비행석 위치 도착 후 비행이동 서버로 보냄
                        if (!(m_character.IsFlying) && m_character.AutoMoveEndFly)
                        {
                            // Arriving at a spot where the move should end in flight sends
                            // takeoff.
                            Fly(true);
                            return;
                        }
                        else if (m_character.IsFlying && !m_character.AutoMoveEndFly)
                        {
                            // Arriving while flying without that flag lands; if Fly refuses, the
                            // flag is set so the next arrival tries the other branch.
                            if (Fly(false) != 0)
                            {
                                m_character.AutoMoveEndFly = true;
                            }
                            return;
                        }
                        else if(!m_bAuto && !(m_character.AutoQuest))
                        {
                            m_playerObject.SetHUDStopAuto();
                        }

                        // 퀘스트 처리가 있으므로 예외 처리
                        if (m_character.AutoQuest)
                        {
                            // Auto quest on arrival: an unfinished quest starts auto battle, a
                            // finished one starts the NPC talk when within about 4.47 units
                            // (squared distance below 20) on the NPC's continent.
                            Continent continent = m_character.MainQuest.GetContinentByCompleteNpcId(m_character.MainQuest.CompleteNpcId);
                            Npc continentNpc = continent.NpcList.Find(a => a.NpcId == m_character.MainQuest.CompleteNpcId);

                            var pos = new Vector3(continentNpc.XPosition, transform.position.y, continentNpc.ZPosition);

                            if (false == CompleteQuest())
                            { 
                                AutoBattle(true);
                            }
                            else if (continent.ContinentId == m_character.ContinentId && 20f > Vector3.SqrMagnitude(transform.position - pos))
                            {
                                var name = "npc_" + m_character.MainQuest.CompleteNpcId.ToString("000#");

                                UnityEngine.Debug.Log(name);
                                StopAuto();
                                StartCoroutine(StartNpcTalk(name));

                                m_playerObject.SetHUDStopAuto();
                            }
                        }
                        // 일일퀘 & 진압의뢰 처리 추가
                        else if ((m_character.AutoDailyQuest && false == m_character.DailyQuest.Completed) || (m_character.AutoSuppressionQuest && false == m_character.SuppressionQuest.Completed))
                        {
                            AutoBattle(true);
                        }
                        else if(!m_bAuto && -1 < m_nRsvSkillIdx)
                        {
                            // A skill reserved by OnSkillEvent is cast on arrival when auto battle
                            // is off.
                            OnSkill(m_nRsvSkillIdx);
                        }
                        else if(Config.instance.SelectedPlayCharacter.IsAutoMovingByIllust)
                        {
                            m_toggleAuto.isOn = true;
                            Config.instance.SelectedPlayCharacter.IsAutoMovingByIllust = false;
                        }

                        // The stored destination is cleared only once the character is on the
                        // destination continent, so a cross-continent move survives the portal
                        // scene change.
                        if (m_character.ContinentId == m_character.AutomoveContinentId)
                        {
                            m_character.AutomoveContinentId = -1;
                            m_character.AutomovePosition = Vector3.zero;
                        }

                        return;
                    }

                    return;
                }
            }

            // EnterTo Move PlaceId
            if (m_character.AutomoveContinentId == m_character.ContinentId && false == _isFirst)
            {
                // On the destination continent, when not yet arrived, AutoMove runs one more time
                // in the same frame, only once thanks to _isFirst.
                _isFirst = true;

                AutoMove();
            }
        }
    }

    /// <summary>
    /// Called every auto-move frame for quest monsters; acts only when there is no target. It
    /// resets the search distance from the stored range type and restarts the search filtered to
    /// nMonsterId. If that finds a target at once it heads there and stops at attack range.
    /// </summary>
    public void MoveQuestMonster(int nMonsterId)
    {
        if (null == m_trnfTarget)
        {
            switch (m_nAutoBattleRangeType)
            {
                case 0:
                    m_nTargetDistance = 100;
                    break;
                case 1:
                    m_nTargetDistance = 15;
                    break;
                case 2:
                    m_nTargetDistance = 100;
                    break;
                default:
                    break;
            }

            m_bAutoFindTarget = false;
            StopCoroutine("AutoFindNewTarget");
            // StartCoroutine runs the coroutine up to its first yield before returning, so the
            // first FindTarget result is already in m_trnfTarget when the check below runs.
            StartCoroutine("AutoFindNewTarget", nMonsterId);

            if (null != m_trnfTarget)
            {
                if (m_oldTargetPosition != m_trnfTarget.position)
                {
                    m_nav.destination = m_trnfTarget.position;
                    m_oldTargetPosition = m_trnfTarget.position;
                }

                var attackRange = 0f;

                if (null == m_character.GetEquippedHeroGear((int)GearTypeDesc.Weapon))
                {
                    attackRange = Config.instance.DefaultCharacterList[(int)m_character.CharacterId - 1].AttackRange;
                }
                else
                {
                    attackRange = Config.instance.GearList.Find(b => b.GearId == m_character.GetEquippedHeroGear((int)GearTypeDesc.Weapon).GearId).AttackRange;
                }

                // Stopping at attack range lets OnAutoBattle attack without moving again.
                m_nav.stoppingDistance = attackRange;
            }
        }
    }
    /// <summary>
    /// Direction cached by moveVector3 for the last sector index.
    /// </summary>
    private Vector3 m_vecDirection = Vector3.zero;
    /// <summary>
    /// Auto-quest position written by the quest coroutines and Start.
    /// </summary>
    private Vector3 m_vecAutoQuestPos = Vector3.zero;
    /// <summary>
    /// Target position last given to the NavMeshAgent; AutoMove and MoveQuestMonster compare
    /// against it to avoid resetting the destination every frame.
    /// </summary>
    private Vector3 m_oldTargetPosition = Vector3.zero;
    private Vector3 m_oldAutomovePosition = Vector3.zero;

    /// <summary>
    /// Snaps a joystick angle to a 22.5 degree sector and returns a unit direction. Sector j (1 to
    /// 15) covers 22.5j ± 11.25 degrees: an angle of 50 falls in sector 2 (33.75 to 56.25), tan 45°
    /// = 1 gives (1, 0, 1) normalised. Angles outside every sector leave index 0, which gives (1,
    /// 0, 0).
    /// </summary>
    private Vector3 moveVector3(float angle)
    {
        int i = 0;
        for (int j = 1; j < 16; ++j)
        {
            float clampAngle = Mathf.Clamp(angle, 22.5f * j - 11.25f, 22.5f * (j + 1) - 11.25f);
            if (clampAngle == angle)
            {
                i = j;
                break;
            }
        }

        // The cached direction is reused while the sector index is unchanged.
        if (m_DirectionIdx == i)
            return m_vecDirection;

        float val = Mathf.Tan(Mathf.Deg2Rad * i * 22.5f);
        if (i < 4)
        {
            m_vecDirection = new Vector3(1f, 0, val).normalized;
        }
        else if (i < 8)
        {
            m_vecDirection = new Vector3(-1f, 0, -val).normalized;
        }
        else if (i < 12)
        {
            m_vecDirection = new Vector3(-1f, 0, -val).normalized;
        }
        else if (i < 16)
        {
            m_vecDirection = new Vector3(1f, 0, val).normalized;
        }

        m_DirectionIdx = i;

        return m_vecDirection;
    }

    /// <summary>
    /// Pairs a quest's negative TargetContinentId code with the flight mission of a linked place.
    /// </summary>
    private struct LinkedPlaceEntranceInfo
    {
        public int targetContinentId;
        public IFlightMission flightMission;

        public LinkedPlaceEntranceInfo(int nTargetContinentId, IFlightMission mission)
        {
            targetContinentId = nTargetContinentId;
            flightMission = mission;
        }
    }

    /// <summary>
    /// Keyed by air-portal place id; the codes -7 to -10 match the cases in StartAutoQuest, and the
    /// mission objects are read from Config.instance when this component is constructed.
    /// </summary>
    private Dictionary<int, LinkedPlaceEntranceInfo> m_linkedPlaceInfoDic
    = new Dictionary<int, LinkedPlaceEntranceInfo>
    {
        {1, new LinkedPlaceEntranceInfo(-7, Config.instance.AnkouTomb)},
        {2, new LinkedPlaceEntranceInfo(-8, Config.instance.TradeShip)},
        {3, new LinkedPlaceEntranceInfo(-9, Config.instance.BossAnnihilation)},
        {4, new LinkedPlaceEntranceInfo(-10, Config.instance.Arena)},
    };

    private Transform m_trnfMapOffset;

    /// <summary>
    /// Sector index of the cached direction in m_vecDirection.
    /// </summary>
    private int m_DirectionIdx = 0;

    /// <summary>
    /// Portal triggers start the secret-chamber or ground entry by location, air portals start air
    /// entry, and each is ignored while an entry is in progress. NpcTalk triggers remember an NPC
    /// whose quest is complete and switch the action button to mode 2; leaving switches it back to
    /// 1.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Portal"))
        {
            if (m_bEntering)
                return;

            if (m_location == PlayerLocation.SecretChamber)
                StartCoroutine(EnterDungeonPortal(col));
            else
                StartCoroutine(EnterGroundPortal(col));
        }
        else if (col.CompareTag("AirPortal"))
        {
            if (m_bEntering)
                return;

            StartCoroutine(EnterAirPortal(col));
        }
        else if (col.CompareTag("NpcTalk"))
        {
            NPCControl npcControl = col.GetComponentInParent<NPCControl>();
            if (null != npcControl && null != col.transform.parent && npcControl.QuestComplete)
            {
                m_npcControl = npcControl;
                m_gameUI.SetActionButton(2);
            }
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("NpcTalk"))
        {
            m_npcControl = null;
            m_gameUI.SetActionButton(1);
        }
    }

    /// <summary>
    /// Air-portal entry. Entry needs flying or a flying sequence, then waits until flying. The
    /// place id is parsed from the collider name after ':' (a name ending ":3" gives 3). The link
    /// place must be on the current continent. Places whose mission is the target of the unfinished
    /// main quest are entered directly; others need the mission's admission, otherwise a rejection
    /// toast is shown.
    /// </summary>
    private IEnumerator EnterAirPortal(Collider col)
    {
        if (!Config.instance.SelectedPlayCharacter.IsFlying && !InGameController.Inst.FindPlayer().playerControl.IsFlyingSequence)
        {
            UnityEngine.Debug.Log("비행중일 때에만 입장할 수 있습니다.");
            yield break;
        }

        yield return new WaitUntil(() => true == Config.instance.SelectedPlayCharacter.IsFlying);//비행한 경우 처리지속

        int placeId = Int32.Parse((col.name.Split(':'))[1]);
        var linkPlace = Config.instance.LinkPlaceList.Find(a => a.PlaceId == placeId);
        if (null != linkPlace)
        {
            if (linkPlace.ContinentId != Config.instance.SelectedPlayCharacter.ContinentId)
            {
                m_bEntering = false;
                yield break;
            }

            m_bEntering = true;
            yield return null;
            m_gameUI.PlaySound("PORTAL");

            MainQuest mainQuest = Config.instance.SelectedPlayCharacter.MainQuest;
            int targetContinentId = 0;
            // With no main quest the code stays 0, which matches none of the negative codes, so
            // the quest test fails before mainQuest is dereferenced.
            if (null != mainQuest)
            {
                targetContinentId = mainQuest.TargetContinentId;
            }


            if (m_linkedPlaceInfoDic.ContainsKey(placeId))
            {
                if (null == m_linkedPlaceInfoDic[placeId].flightMission)
                {
                    m_bEntering = false;
                    yield break;
                }

                //1.Check MainQuest
                if(targetContinentId == m_linkedPlaceInfoDic[placeId].targetContinentId && false == mainQuest.ObjectiveCompleted)
                {
                    EnterAirMission(placeId);
                    yield break;
                }
                //2.Check FMC
                else
                {
                    if (m_linkedPlaceInfoDic[placeId].flightMission.IsEnterAdmitted)
                    {
                        EnterAirMission(placeId);
                    }
                    else
                    {
                        HandleAirPortalRejectMessage(m_linkedPlaceInfoDic[placeId].flightMission.ConditionsOfAdmission, m_linkedPlaceInfoDic[placeId].flightMission.RequiredMainQuestId);
                    }
                }
            }

            m_bEntering = false;
        }
    }

    /// <summary>
    /// Tests the condition flags with a bitwise AND and shows a toast for the first test that
    /// matches; the MainQuest toast shows requiredMainQuestId.
    /// </summary>
    private void HandleAirPortalRejectMessage(FlightMissionConditions conditions, int requiredMainQuestId)
    {
        if((conditions & FlightMissionConditions.MainQuest) == FlightMissionConditions.None)
        {
            m_gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A10_TXT_152"], requiredMainQuestId), 0, ToastPosition.Center);
        }
        else if((conditions & FlightMissionConditions.MainQuest) == FlightMissionConditions.None)
        {
            m_gameUI.DisplayToastMessage(Config.instance.Dic["A10_TXT_034"], 0, ToastPosition.Center);
        }
        else if ((conditions & FlightMissionConditions.Time) == FlightMissionConditions.None)
        {
            m_gameUI.DisplayToastMessage(Config.instance.Dic["A10_TXT_033"], 0, ToastPosition.Center);
        }
    }

    /// <summary>
    /// Ends a flying lift sequence if one is running, then asks the UI to enter the place and
    /// clears m_bEntering; other place ids do nothing.
    /// </summary>
    private void EnterAirMission(int placeId)
    {
        if (m_playerObject.IsInFlyingLiftSequence && m_character.IsFlying)
        {
            m_playerObject.EndFlyingLiftSequence(true, true);
        }

        switch (placeId)
        {
            case 1:
                m_inGame.gameUI.SendAnkouTombEnter();
                m_bEntering = false;
                break;
            case 2:
                m_inGame.gameUI.SendTradeShipEnter();
                m_bEntering = false;
                break;
            case 3:
                m_inGame.gameUI.SendBossAnnihilationEnter();
                m_bEntering = false;
                break;
            case 4:
                m_inGame.gameUI.SendArenaEnter();
                m_bEntering = false;
                break;
        }
    }

    /// <summary>
    /// Portal touched while flying on a cross-continent auto move; it is entered after landing.
    /// </summary>
    private Collider m_colPortal;

    /// <summary>
    /// Subscribed to OnEndFlyingLiftSequence; starts entering the remembered portal once the
    /// sequence ends on the ground.
    /// </summary>
    private void LandingToPortal(bool bFlying)
    {
        if (bFlying)
            return;

        StartCoroutine("LandingToPortalCoroutine");
    }

    /// <summary>
    /// Waits until the character is no longer flying, then enters the remembered portal.
    /// </summary>
    private IEnumerator LandingToPortalCoroutine()
    {
        yield return new WaitUntil(() => (Config.instance.SelectedPlayCharacter.IsFlying == false));

        StartCoroutine(EnterGroundPortal(m_colPortal));
    }

    /// <summary>
    /// Ground-portal entry: ignored in gold dungeons, and while flying it only remembers the portal
    /// when auto-moving to another continent. It parses the portal id from the collider name, finds
    /// the portal and its linked portal, checks the continent's chapter requirement, and loads that
    /// continent's scene.
    /// </summary>
    private IEnumerator EnterGroundPortal(Collider col)
    {
        if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.GoldDungeon)
            yield break;

        if (Config.instance.SelectedPlayCharacter.IsFlying)
        {
            if (m_character.AutomoveContinentId != -1 && m_character.ContinentId != m_character.AutomoveContinentId)
            {
                m_colPortal = col;
                m_playerObject.OnEndFlyingLiftSequence += LandingToPortal;
            }           

            UnityEngine.Debug.Log("비행중에는 입장할 수 없습니다.");
            yield break;
        }

        // A one-frame yield follows setting the entry flag, before the sound and scene work.
        m_bEntering = true;
        yield return null;

        m_gameUI.PlaySound("PORTAL");

        var nId = Int32.Parse((col.name.Split(':'))[1]);
        Portal portal = null;
        bool bFindPortal = false;

        // The first portal across all continents with this id is used.
        for (int i = 0; i < Config.instance.ContinentList.Count; ++i)
        {
            for (int j = 0; j < Config.instance.ContinentList[i].PortalList.Count; ++j)
            {
                if (nId == Config.instance.ContinentList[i].PortalList[j].PotalId)
                {
                    portal = Config.instance.ContinentList[i].PortalList[j];
                    break;
                }
            }

            if (null != portal)
                break;
        }

        // Continent 링크가 되어 있지 않으면 다음 공간 돌아가는 동작
        if (portal.LinkedPotalId == 0)
        {
            // A portal not linked to any other opens the dungeon popup instead of changing scene.
            m_bEntering = false;
            m_gameUI.OpenDungeonPopup();
            yield break;
        }

        Continent continent = null;

        // Continent 찾기
        for (int i = 0; i < Config.instance.ContinentList.Count; ++i)
        {
            // After this search portal refers to the linked portal and continent to the continent
            // that owns it.
            for (int j = 0; j < Config.instance.ContinentList[i].PortalList.Count; ++j)
            {
                if (portal.LinkedPotalId == Config.instance.ContinentList[i].PortalList[j].PotalId)
                {
                    portal = Config.instance.ContinentList[i].PortalList[j];
                    continent = Config.instance.ContinentList[i];
                    bFindPortal = true;
                    break;
                }
            }

            if (bFindPortal)
                break;
        }

        // Continent 입장 조건 확인
        if (continent.EnterRequiredMainChapterId > m_character.LastCompletedMainChapterId)
        {
            // A continent whose required chapter is above the last completed chapter refuses entry
            // with a toast naming that chapter.
            m_gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_050"], continent.EnterRequiredMainChapterId), 0, ToastPosition.Center);
            m_bEntering = false;
            yield break;
        }

        m_gameUI.CloseTargetInfo();
        m_gameUI.CloseTargetPlayerInfo();

        // 해당 Portal이 town인 경우
        if (portal.ContinentId == 0)
        {
            // Continent 0 loads "Town"; others load "Region_" plus the id formatted "0#", so 3
            // gives "Region_03" and 12 gives "Region_12".
            m_gameUI.StartCoroutine("LoadScene", "Town");
        }
        // 해당 Portal이 town이 아닌 경우
        else
        {
            m_gameUI.StartCoroutine("LoadScene", "Region_" + portal.ContinentId.ToString("0#"));
        }

        m_bEntering = false;
    }

    /// <summary>
    /// Secret-chamber portal: refuses while flying and otherwise sends the id parsed from the
    /// collider name to SecretChamberController.
    /// </summary>
    private IEnumerator EnterDungeonPortal(Collider col)
    {
        if (Config.instance.SelectedPlayCharacter.IsFlying)
        {
            UnityEngine.Debug.Log("비행중에는 입장할 수 없습니다.");
            yield break;
        }

        m_bEntering = true;
        yield return null;

        m_gameUI.PlaySound("PORTAL");

        var nId = Int32.Parse((col.name.Split(':'))[1]);

        m_gameUI.CloseTargetInfo();
        m_gameUI.CloseTargetPlayerInfo();

        if (m_location == PlayerLocation.SecretChamber)
        {
            SecretChamberController.Inst.SendSecretChamberPortalEnter(nId);
        }

        m_bEntering = false;
    }

    #region Auto

    /// <summary>
    /// Public entry for all auto-moves; ignored during a flying lift sequence. In gold dungeons the
    /// stopping distance is 2 smaller, so the default 3 becomes 1. The work happens in a coroutine
    /// one frame later.
    /// </summary>
    public void AutoMoveTarget(int nContinentId, Vector3 position, float fStopDistance = 3, bool bEndFly = false)
    {
        if (m_playerObject.IsInFlyingLiftSequence)
            return;

        if(m_location==PlayerLocation.GoldDungeon)
        {
            fStopDistance -= 2f;
        }

        StartCoroutine(AutoMoveTargetCoroutine(nContinentId, position, fStopDistance, bEndFly));
    }

    /// <summary>
    /// Shows the auto-move HUD (unless a skill is reserved) when auto battle is off and stores the
    /// destination on the character, where Start finds it after a scene change. It then walks to a
    /// portal when the continent differs, or sets the adjusted destination and stopping distance on
    /// the agent when it is the same.
    /// </summary>
    IEnumerator AutoMoveTargetCoroutine(int nContinentId, Vector3 position, float fStopDistance = 3, bool bEndFly = false)
    {
        if (false == m_bAuto)
        {
            if(-1 == m_nRsvSkillIdx)
                m_playerObject.SetHUDAutoMove();

            m_inGame.FollowBackCamera(true);
        }

        // The destination is stored before the frame wait, so it is recorded even if a flying lift
        // sequence starts and the coroutine gives up.
        m_character.AutomoveContinentId = nContinentId;
        m_character.AutomovePosition = position;
        m_character.AutoMoveEndFly = bEndFly;

        ResetAllAnimatorParameter();

        // 이동하고자 하는 위치가 다를 경우 포탈을 찾고 이동하는 동일한 위치일 경우 위치로 이동
        if (m_character.ContinentId != nContinentId)
        {
            // The lift-sequence check is repeated after the one-frame wait because a sequence may
            // have started meanwhile.
            yield return null;
            if (m_playerObject.IsInFlyingLiftSequence)
                yield break;

            MoveToPortal(nContinentId);
        }
        else
        {
            yield return null;
            if (m_playerObject.IsInFlyingLiftSequence)
                yield break;

            m_bAutoMove = true;

            m_playerObject.Running = true;

            // The target point goes through AdjustDestinationPoint with the flying state before it
            // reaches the agent.
            m_nav.SetDestination(InGameController.Inst.AdjustDestinationPoint(position, m_character.IsFlying));

            m_inGame.FollowBackCamera(!m_bAuto);
            m_nav.stoppingDistance = fStopDistance;
            m_character.AutoMoveStoppingDistance = fStopDistance;
        }

        yield return null;
    }

    private void MoveToPortal(int nContinentId)
    {
        // 현재 Continent의 포탈 결과값을 출력
        var continent = Config.instance.ContinentList.Find(a => a.ContinentId == m_character.ContinentId);
        // Routes toward another continent through a portal of the current one. A continent with a
        // single portal sends the character to the first object tagged "Portal".
        if (null == continent)
            return;

        var portalList = continent.PortalList;

        if (m_playerObject.IsInFlyingLiftSequence) return;

        // 포탈이 1개 일 경우에는 자동 이동
        if (1 == portalList.Count)
        {
            var portalObj = GameObject.FindGameObjectWithTag("Portal");

            m_bAutoMove = true;
            m_character.AutoMoveEndFly = false;

            m_nav.SetDestination(InGameController.Inst.AdjustDestinationPoint(portalObj.transform.position, m_character.IsFlying));
            m_inGame.FollowBackCamera(!m_bAuto);

            m_playerObject.Running = true;
            m_nav.stoppingDistance = 0;

            return;
        }

        // 마지막 Continent가 던전일 경우 해당 정보를 town으로 보내야 하기 때문에 처리
        if (3 == nContinentId || 5 == nContinentId || 7 == nContinentId)
        {
            // Town에서는 현재 던전 출입구가 Play중인 장소보다 1 낮음
            if (PlayerLocation.Town == m_character.InDungeonInfo.Location)
                nContinentId--;
        }

        // In Town, target continents 3, 5 and 7 are lowered by one before the search. When no
        // portal links to the target continent, a portal leading to continent 0 is tried instead.
        if (false == SetDestinationContinentPortal(nContinentId))
            SetDestinationContinentPortal(0);
    }

    private bool SetDestinationContinentPortal(int nContinentId)
    {
        // Looks for a current-continent portal whose LinkedPotalId belongs to the target
        // continent, then for the scene object tagged "Portal" whose name carries that portal's id
        // after ':'. On a match it walks there with stopping distance 0 and returns true;
        // otherwise it returns false.
        var currentContinentPortalList = Config.instance.ContinentList.Find(a => a.ContinentId == m_character.ContinentId).PortalList;
        var continentPortalList = Config.instance.ContinentList.Find(a => a.ContinentId == nContinentId).PortalList;
        for (int j = 0; j < currentContinentPortalList.Count; ++j)
        {
            for (int k = 0; k < continentPortalList.Count; ++k)
            {
                if (currentContinentPortalList[j].LinkedPotalId == continentPortalList[k].PotalId)
                {

                    GameObject[] arrPortalObj = GameObject.FindGameObjectsWithTag("Portal");
                    for (int l = 0; l < arrPortalObj.Length; ++l)
                    {
                        if (Int32.Parse((arrPortalObj[l].name.Split(':'))[1]).Equals(currentContinentPortalList[j].PotalId))
                        {
                            m_nav.SetDestination(InGameController.Inst.AdjustDestinationPoint(arrPortalObj[l].transform.position, m_character.IsFlying));

                            m_character.AutoMoveEndFly = false;
                            m_inGame.FollowBackCamera(!m_bAuto);

                            m_bAutoMove = true;
                            m_playerObject.Running = true;
                            m_nav.stoppingDistance = 0;

                            return true;

                        }
                    }
                }
            }
        }

        return false;
    }

    #endregion

    /// <summary>
    /// Checks the flying preconditions in order: the main-quest requirement silently returns,
    /// riding and a wrong location show toasts, and FP at or below 0 stops auto modes with a toast.
    /// </summary>
    public void CastFly()
    {
        if (Config.instance.SelectedPlayCharacter.MainQuestId < Config.instance.GameConfig.FlyRequiredMainQuestId)
        {
            //메인퀘 X
            return;
        }

        if (Config.instance.SelectedPlayCharacter.IsRiding)
        {
            m_gameUI.DisplayToastMessage(Config.instance.Dic["A31_TXT_038"], 0, ToastPosition.Center);
            return;
        }

        if (InGameController.Inst.Location != PlayerLocation.Region && InGameController.Inst.Location != PlayerLocation.AnkouTomb)
        {
            m_gameUI.DisplayToastMessage(Config.instance.Dic["A02_TXT_092"], 0, ToastPosition.Center);
            return;
        }

        if (Config.instance.SelectedPlayCharacter.Fp <= 0)
        {
            StopAuto();

            m_gameUI.DisplayToastMessage(Config.instance.Dic["A02_TXT_098"], 0, ToastPosition.Center);

            return;
        }

        if (IsFlyCasting)
            return;

        if (gameObject.GetComponent<CPlayerObject>().IsInFlyingLiftSequence || Config.instance.SelectedPlayCharacter.IsFlying)
            return;
    }

    /// <summary>
    /// Shows the casting effect and UI and starts the 3-second progress update.
    /// </summary>
    public void StartFlyCasting()
    {
        m_playerObject.PlayFlyCastingEffect(true);
        m_gameUI.StartFlyCasting();

        StartCoroutine(UpdateFlyCasting());
    }

    /// <summary>
    /// Reports casting progress to the UI for 3 seconds. It waits with WaitForFixedUpdate, where
    /// Time.deltaTime returns the fixed step, and finishes with a full bar so the UI ends complete.
    /// </summary>
    public IEnumerator UpdateFlyCasting()
    {
        var castingDuration = 3f;
        var t = 0f;

        while (t < castingDuration)
        {
            m_gameUI.UpdateFlyCasting(castingDuration, t);

            yield return new WaitForFixedUpdate();
            t += Time.deltaTime;
        }

        m_gameUI.UpdateFlyCasting(castingDuration, castingDuration);
    }

    /// <summary>
    /// Ends the casting effects and UI, then requests takeoff.
    /// </summary>
    public void CompleteFlyCasting()
    {
        m_playerObject.PlayFlyCastingEffect(false);
        m_playerObject.PlayFlyCastingCompleteEffect();
        
        m_gameUI.EndFlyCasting();

        Fly(true);
    }


    /// <summary>
    /// Tries up to 30 random points within range of center, takes the closest NavMesh edge in the
    /// "Walkable" area and accepts it only if InGameController reports it connected to a portal.
    /// Returns false with a zero vector after 30 misses.
    /// </summary>
    private bool RandomPoint(Vector3 center, float range, out Vector3 result, float groundPositionY)
    {
        for (int i = 0; i < 30; ++i)
        {
            Vector3 randomPoint = center + UnityEngine.Random.insideUnitSphere * range;
            NavMeshHit hit;

            if (NavMesh.FindClosestEdge(randomPoint, out hit, 1 << NavMesh.GetAreaFromName("Walkable")))
            {
                if (InGameController.Inst.IsConnectedToAnyPortals(hit.position))
                {
                    result = hit.position;
                    return true;
                }
            }
        }

        result = Vector3.zero;

        return false;
    }

    /// <summary>
    /// Takes off (bFlying true) or lands (false) and returns a status: 5 main quest not reached
    /// (also stops auto), 7 riding, 1 in a lift sequence or already in the requested state, 2 wrong
    /// location, 8 a flying sequence already running, 9 no mount tier, 10 free flight disabled, 4
    /// no valid landing spot, 0 landing sent. A takeoff that is sent also returns 1.
    /// </summary>
    public int Fly(bool bFlying, bool isInAirQuest = false)
    {
        if (Config.instance.SelectedPlayCharacter.MainQuestId < Config.instance.GameConfig.FlyRequiredMainQuestId)
        {
            StopAuto();

            return 5;
        }

        if (Config.instance.SelectedPlayCharacter.IsRiding)
        {
            return 7;
        }

        if (gameObject.GetComponent<CPlayerObject>().IsInFlyingLiftSequence)
        {
            return 1;
        }

        if (Config.instance.SelectedPlayCharacter.IsFlying == bFlying)
        {
            return 1;
        }

        if (InGameController.Inst.Location != PlayerLocation.Region && InGameController.Inst.Location != PlayerLocation.AnkouTomb)
        {
            return 2;
        }

        if (IsFlyingSequence)
        {
            return 8;
        }

        if (null == Config.instance.SelectedPlayCharacter.MountTier)
        {
            m_gameUI.DisplayToastMessage(Config.instance.Dic["A02_TXT_106"], 0, ToastPosition.Center);
            return 9;
        }

        if (false == Config.instance.SelectedPlayCharacter.MountTier.FreeFlyEnabled)
        {
            m_gameUI.DisplayToastMessage(Config.instance.Dic["A02_TXT_140"], 0, ToastPosition.Center);
            return 10;
        }

        // Marked before either request so a second call returns 8 until the sequence flag is
        // cleared.
        IsFlyingSequence = true;
        if (bFlying)
        {
            InGameController.Inst.SendStartTakeOffMotion(m_trnfChar.position);
        }
        else
        {
            var pos = gameObject.transform.position;
            pos.y = InGameController.Inst.GetMapHeight(gameObject.transform.position);

            NavMeshHit hit;
            // Outside the Ankou tomb the landing spot must be connected to a portal, and
            // everywhere it must have a nearby walkable NavMesh edge; otherwise the character
            // flies toward a random valid point within 50 units and returns 4.
            if ((InGameController.Inst.Location != PlayerLocation.AnkouTomb && !InGameController.Inst.IsConnectedToAnyPortals(pos)) || !NavMesh.FindClosestEdge(pos, out hit, 1 << NavMesh.GetAreaFromName("Walkable")))
            {
                Vector3 result;
                bool find = RandomPoint(pos, 50f, out result, pos.y);
                if (find)
                {
                    AutoMoveTarget(m_character.ContinentId, result, 0);
                }

                IsFlyingSequence = false;

                return 4;
            }

            // StopAuto clears the destination continent and AutoQuest, so both are saved and
            // restored around it to survive the landing.
            var continentId = Config.instance.SelectedPlayCharacter.AutomoveContinentId;
            bool autoQuest = Config.instance.SelectedPlayCharacter.AutoQuest;
            StopAuto();

            Config.instance.SelectedPlayCharacter.AutomoveContinentId = continentId;
            Config.instance.SelectedPlayCharacter.AutoQuest = autoQuest;

                InGameController.Inst.SendStartLanding(pos, gameObject.transform.eulerAngles.y);

            return 0;
        }

        return 1;
    }

    /// <summary>
    /// Lands only when called with true. The spot must be portal-connected and near a walkable
    /// edge, else a toast is shown and the flying sequence flag is cleared; auto destination and
    /// quest are kept across StopAuto as in Fly.
    /// </summary>
    public void Land(bool bFlying)
    {
        if (false == bFlying)
            return;

        var pos = gameObject.transform.position;
        pos.y = InGameController.Inst.GetMapHeight(gameObject.transform.position);

        NavMeshHit hit;
        if ((!InGameController.Inst.IsConnectedToAnyPortals(pos)) || !NavMesh.FindClosestEdge(pos, out hit, 1 << NavMesh.GetAreaFromName("Walkable")))
        {
            IsFlyingSequence = false;

            m_gameUI.DisplayToastMessage(Config.instance.Dic["A02_TXT_094"], 0, ToastPosition.Center);

            return;
        }

        var continentId = Config.instance.SelectedPlayCharacter.AutomoveContinentId;
        bool autoQuest = Config.instance.SelectedPlayCharacter.AutoQuest;
        StopAuto();

        Config.instance.SelectedPlayCharacter.AutomoveContinentId = continentId;
        Config.instance.SelectedPlayCharacter.AutoQuest = autoQuest;

        InGameController.Inst.SendStartLanding(pos, gameObject.transform.eulerAngles.y);
    }

    /// <summary>
    /// Auto-moves to a linked place with stopping distance 0 and asks for flight at the end, so
    /// AutoMove takes off on arrival.
    /// </summary>
    public void MoveFlyDungeon(int nPlaceId)
    {
        var linkPlace = Config.instance.LinkPlaceList.Find(a => a.PlaceId == nPlaceId);

        AutoMoveTarget(linkPlace.ContinentId, new Vector3(linkPlace.XPosition, linkPlace.YPosition, linkPlace.ZPosition), 0, true);
    }

    /// <summary>
    /// Place id that InvokedOpenLoadingPanel enters after a forced move.
    /// </summary>
    private int m_nForceMovePlaceId;

    public void ForceMoveToFlyDungeon(int nPlaceId)
    {
        // 하늘섬, 하늘성소에서는 강제 소환 불가능
        var location = m_location;
        // While flying, the location is treated as Town, so the dungeon scene is loaded directly
        // when admitted.
        if (m_character.IsFlying)
        {
            location = PlayerLocation.Town;
        }

        // In Town (or flying) admitted places load their scene directly; in a Region the place id
        // is stored on this component and the character, place 3 first requests boss info, and
        // ForceMovePlay runs. Other locations do nothing.
        switch (location)
        {
            case PlayerLocation.Town:
                StopAuto();

                switch (nPlaceId)
                {
                    case 1:
                        if (Config.instance.AnkouTomb.IsEnterAdmitted)
                        {
                            m_character.Teleport = true;
                            m_gameUI.StartCoroutine("LoadScene", Config.instance.AnkouTomb.SceneName);
                        }
                        break;
                    case 2:
                        if (Config.instance.TradeShip.IsEnterAdmitted)
                        {
                            m_character.Teleport = true;
                            m_gameUI.StartCoroutine("LoadScene", Config.instance.TradeShip.SceneName);
                        }
                        break;
                    case 3:
                        if (Config.instance.BossAnnihilation.IsEnterAdmitted)
                        {
                            m_character.Teleport = true;
                            m_gameUI.StartCoroutine("LoadScene", Config.instance.BossAnnihilation.SceneName);
                        }
                        break;
                    case 4:
                        if (Config.instance.Arena.IsEnterAdmitted)
                        {
                            m_character.Teleport = true;
                            m_gameUI.StartCoroutine("LoadScene", Config.instance.Arena.SceneName);
                        }
                        break;
                    default:
                        break;
                }
                break;

            case PlayerLocation.Region:
                m_nForceMovePlaceId = nPlaceId;
                Config.instance.SelectedPlayCharacter.ForceMovePlaceId = nPlaceId;

                if (m_nForceMovePlaceId == 3)
                {
                    m_gameUI.SendBossAnnihilationInfo(false);
                }

                ForceMovePlay(true);

                break;
            default:
                break;
        }
    }

    private void ForceMovePlay(bool bFly)
    {
        // 부활대기중 카운트 0이 되서 강제 소환시 사망 모션/이펙트 동작하므로 처리 추가
        GetComponent<Collider>().enabled = false;
        // The collider is disabled and the dead animation cleared during the forced move;
        // InvokedOpenLoadingPanel turns the collider back on.
        var cAnimator = m_playerObject.GetComponent<Animator>();
        cAnimator.SetBool("dead", false);

        // In a Region the character flies up and the loading panel opens, and the entry follows 2
        // s later through Invoke by name; elsewhere it follows at once.
        if (InGameController.Inst.Location == PlayerLocation.Region)
        {
            m_playerObject.UpdateFlying(true, true, false);
            m_gameUI.SetLoading(true, false);
            Invoke("InvokedOpenLoadingPanel", 2f);
        }
        else
        {
            InvokedOpenLoadingPanel();
        }
    }

    /// <summary>
    /// Finishes a forced move: the collider is restored and the fly-dungeon selection cleared. A
    /// character with no HP gets a toast, the dead animation is restored and flight is cancelled;
    /// otherwise the stored place id is entered with Teleport set, and the loading panel closes.
    /// </summary>
    private void InvokedOpenLoadingPanel()
    {
        Config.instance.SelectedPlayCharacter.SelectedFlyDungeon = 0;
        GetComponent<Collider>().enabled = true;

        if (m_character.Hp <= 0)
        {
            m_gameUI.DisplayToastMessage(Config.instance.Dic["A03_TXT_410"], 0, ToastPosition.Center);

            var cAnimator = m_playerObject.GetComponent<Animator>();
            cAnimator.SetBool("dead", true);
            GetComponent<CPlayerObject>().UpdateFlying(false, true, false);
            m_gameUI.SetLoading(false, false);
            return;
        }

        switch (m_nForceMovePlaceId)
        {
            case 1:
                m_character.Teleport = true;
                m_gameUI.SendAnkouTombEnter();
                break;

            case 2:
                m_character.Teleport = true;
                m_gameUI.SendTradeShipEnter();
                break;

            case 3:
                m_character.Teleport = true;
                m_gameUI.SendBossAnnihilationEnter();
                break;

            case 4:
                m_character.Teleport = true;
                m_gameUI.SendArenaEnter();
                break;
        }

        m_gameUI.SetLoading(false, false);
    }


    /// <summary>
    /// Runs after a scene load when a dungeon flight is pending: requests takeoff, restores the
    /// place id from the character, unsubscribes itself and enters the place once the flying lift
    /// sequence ends.
    /// </summary>
    private void ForceFlyForEnterDungeon()
    {
        Fly(true, true);
        m_nForceMovePlaceId = Config.instance.SelectedPlayCharacter.ForceMovePlaceId;

        m_gameUI.LoadingCtrl.OnEndLoadingScene -= ForceFlyForEnterDungeon;
        m_playerObject.OnEndFlyingLiftSequence += ForceMovePlay;
    }
}
