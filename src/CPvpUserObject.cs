/*
 * Steers a hero automatically against one target, the scene's PlayerControl. Init finds the weapon
 * gear and the skills allowed at the hero's level, marks every skill ready, and calls BattleStart,
 * which casts the first skill whose id is a multiple of five. Each Update then advances cooldowns,
 * keeps a randomly drawn ready skill, and either chases the target, with movement reports to
 * InGameController limited in rate, or stops and casts. Without a weapon, or with no ready skill,
 * it uses normal attacks at the weapon's or the default character's range. SkillSequence spawns
 * the object for the current skill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ClientEventBody;
using ClientCommon.ServerEventBody;
using ClientCommon.PacketData;
using System;

public class CPvpUserObject : CPlayerObject
{
    /// <summary>
    /// Parallel to HeroSkillCoolTimeList: entry i there is the time since skill i was used, capped
    /// at that skill's CoolTime, and a value equal to CoolTime means ready.
    /// </summary>
    private List<HeroSkill> HeroSkillList = new List<HeroSkill>();
    private List<float> HeroSkillCoolTimeList = new List<float>();

    private bool m_bBattleStart;

    private bool m_bAbleBuffSkill;
    private bool m_bUseBuffSkill;

    /// <summary>
    /// Set by UseSkill; while true, Update neither moves nor attacks until something sets Attack to
    /// false.
    /// </summary>
    private bool m_bAttack;

    /// <summary>
    /// Time.time of the last movement report sent while chasing.
    /// </summary>
    private float m_fmoveTime;

    /// <summary>
    /// The skill Update will try to cast next; when it is null Update draws again every frame.
    /// </summary>
    private HeroSkill RandomHeroSkill;
    private Gear WeaponGear;

    private Transform m_trnfTarget;
    private int m_nTargetInstanceId;

    public CPvpUserObject() : base()
    { }

    public bool Attack
    {
        get { return m_bAttack; }
        // Clearing the flag also draws the next skill, so the following frames chase or cast with
        // a fresh choice; the draw is null if nothing is off cooldown.
        set
        {
            m_bAttack = value;

            if (value == false)
            {
                RandomHeroSkill = RandomSkill();
            }
        }
    }

    public Transform Target
    {
        get { return m_trnfTarget; }
    }
    public int TargetInstanceId
    {
        get { return m_nTargetInstanceId; }
    }

    private void Start()
    {
        base.Start();

        // The target is the first PlayerControl found, and its id is the local player id.
        m_trnfTarget = GameObject.FindObjectOfType<PlayerControl>().transform;
        m_nTargetInstanceId = InGameController.Inst.PlayerId;
    }

    AccountHero accountHero;

    public void Init(AccountHero hero)
    {
        this.accountHero = hero;

        // Scans every equipped gear; if several sit in the weapon slot the last one wins, and
        // WeaponGear stays null when none matches.
        for (int i = 0; i < accountHero.EquippedGears.Length; i++)
        {
            if (accountHero.EquippedGears[i].equippedGearSlotId == (int)equippedGearSlotId.Weapon)
            {
                WeaponGear = Config.instance.GearList.Find(a => a.GearId == accountHero.EquippedGears[i].gearId);
            }
        }

        // Keeps this hero's skills whose RequiredHeroLevel does not exceed TotalLevel; at
        // TotalLevel 10 a skill needing 10 is kept and one needing 11 is not.
        HeroSkillList = Config.instance.HeroSkillList.FindAll(a => a.HeroId == hero.HeroId && !(a.RequiredHeroLevel > accountHero.TotalLevel));

        for (int i = 0; i < HeroSkillList.Count; i++)
        {
            // Cooldown timers start at full CoolTime, so every eligible skill can be used at once.
            HeroSkillCoolTimeList.Add(HeroSkillList[i].CoolTime);
        }

        BattleStart();
    }

    public void BattleStart()
    {
        // The first skill with an id divisible by five, such as 105, is cast right away;
        // RandomSkill skips such ids, so they are never drawn at random.
        HeroSkill heroSkill = HeroSkillList.Find(a => a.HeroSkillId % 5 == 0);

        if (heroSkill != null)
        {
            SkillId = heroSkill.HeroSkillId;
            RandomHeroSkill = heroSkill;
            UseSkill(heroSkill);
        }

        m_bBattleStart = true;
    }

    private void Update()
    {
        if (m_bBattleStart == false)
            return;

        if (RandomHeroSkill == null)
        {
            RandomHeroSkill = RandomSkill();
        }

        // Cooldowns advance before the early return below, so they keep running while attacking,
        // under m_bCC or dead.
        UpdateRemainCoolTime(Time.deltaTime);

        if (m_bAttack || m_bCC || m_bDead || (m_trnfTarget != null && m_trnfTarget.CompareTag("Dead")))
            return;

        float fDis = Vector3.Distance(transform.position, m_trnfTarget.position);

        // With a weapon and a chosen skill, CastRange decides: with CastRange 5, a distance of 7
        // chases and a distance of 4 casts.
        if (RandomHeroSkill != null && WeaponGear != null)
        {
            if (fDis > RandomHeroSkill.CastRange)
            {
                MoveChanged(true);
                m_nav.SetDestination(m_trnfTarget.position);

                // With the last report at 10.0 s, the next one goes out only once Time.time passes
                // 10.125.
                if (m_fmoveTime + 0.125f < Time.time)
                {
                    InGameController.Inst.SendPlayerMovement(this.AccountHeroData.AccountHeroId, transform.position, transform.eulerAngles.y, true);
                    m_fmoveTime = Time.time;
                }

                Running = true;
            }
            else
            {
                MoveChanged(false);
                Running = false;
                m_nav.ResetPath();
                UseSkill(RandomHeroSkill);
            }
        }
        else if (WeaponGear == null)
        {
            // Without a weapon, range comes from the default character entry at HeroId - 1, and
            // skills are not used; range 3 chases beyond 2 units.
            if (Config.instance.DefaultCharacterList[accountHero.HeroId - 1].AttackRange - 1 < fDis)
            {
                MoveChanged(true);
                m_nav.SetDestination(m_trnfTarget.position);

                if (m_fmoveTime + 0.125f < Time.time)
                {
                    InGameController.Inst.SendPlayerMovement(this.AccountHeroData.AccountHeroId, transform.position, transform.eulerAngles.y, true);
                    m_fmoveTime = Time.time;
                }

                Running = true;
            }
            else
            {
                MoveChanged(false);
                Running = false;
                m_nav.ResetPath();
                // Unlike UseSkill this leaves m_bAttack false, so this branch runs again every
                // frame the target stays in range.
                UseNormalAttack();
            }
        }
        else if (WeaponGear.AttackRange - 1 < fDis)
        {
            MoveChanged(true);
            m_nav.SetDestination(m_trnfTarget.position);

            if (m_fmoveTime + 0.125f < Time.time)
            {
                InGameController.Inst.SendPlayerMovement(this.AccountHeroData.AccountHeroId, transform.position, transform.eulerAngles.y, true);
                m_fmoveTime = Time.time;
            }

            Running = true;
        }
        else
        {
            MoveChanged(false);
            Running = false;
            m_nav.ResetPath();
            UseNormalAttack();
        }
    }

    /// <summary>
    /// Draws uniformly among skills that are off cooldown and whose id is not a multiple of five,
    /// and sets SkillId to the pick; with 101, 102 and 105 all ready, 101 or 102 is picked with
    /// equal chance, and the result is null when nothing qualifies.
    /// </summary>
    HeroSkill RandomSkill()
    {
        HeroSkill heroSkill = null;

        if (HeroSkillList.Count != 0)
        {
            List<int> skillList = new List<int>();

            for (int i = 0; i < HeroSkillList.Count; i++)
            {
                if (HeroSkillList[i].HeroSkillId % 5 == 0)
                {
                    continue;
                }

                if (HeroSkillCoolTimeList[i] >= HeroSkillList[i].CoolTime)
                {
                    skillList.Add(i);
                }
            }

            if (skillList.Count > 0)
            {
                heroSkill = HeroSkillList[skillList[UnityEngine.Random.Range(0, skillList.Count)]];
            }
        }

        if (heroSkill != null)
            this.SkillId = heroSkill.HeroSkillId;

        return heroSkill;
    }

    void UseSkill(HeroSkill heroSkill)
    {
        m_bAttack = true;

        int nSkillId = heroSkill.HeroSkillId;
        // Maps the id to an animator trigger: 102 gives skill2, and 105 leaves remainder 0, which
        // becomes skill5.
        int nSkillNum = nSkillId % 5;

        if (nSkillNum == 0)
            nSkillNum = 5;

        m_ani.SetTrigger("skill" + nSkillNum);

        // Setting the destination to the current position halts the agent before the hero turns to
        // face the target.
        m_nav.SetDestination(this.transform.position);

        transform.LookAt(m_trnfTarget.position);

        // heroSkill must come from HeroSkillList, since its index picks the cooldown entry that is
        // reset to zero.
        int nIndex = HeroSkillList.IndexOf(heroSkill);

        HeroSkillCoolTimeList[nIndex] = 0;
    }

    void UseNormalAttack()
    {
        m_ani.SetTrigger("attack1");

        m_nav.SetDestination(this.transform.position);

        transform.LookAt(m_trnfTarget.position);
    }

    IEnumerator AttackSequence()
    {
        yield return null;
    }

    /// <summary>
    /// Adds the frame time to each cooling skill and clamps it once it reaches CoolTime: with
    /// CoolTime 3, a value of 2.99 plus 0.02 gives 3.01, which becomes 3 on the next frame.
    /// </summary>
    void UpdateRemainCoolTime(float fDeltaTime)
    {
        for (var i = 0; i < HeroSkillCoolTimeList.Count; i++)
        {
            if (HeroSkillCoolTimeList[i] >= HeroSkillList[i].CoolTime)
            {
                HeroSkillCoolTimeList[i] = HeroSkillList[i].CoolTime;
            }
            else
            {
                HeroSkillCoolTimeList[i] += fDeltaTime;
            }
        }
    }

    /// <summary>
    /// Places a temporary anchor for the current skill at the caster (AnchorType 1) or at the
    /// target (AnchorType 2) and destroys it after 3 seconds; SkillType 1 stops there, and other
    /// types get a gravity-free Rigidbody and a CSkillObject set up with this hero's id and
    /// SkillId.
    /// </summary>
    public void SkillSequence()
    {
        HeroSkill heroSkill = RandomHeroSkill;

        GameObject gameObject = new GameObject();

        if (heroSkill == null)
            return;

        if (heroSkill.AnchorType == 1)
        {
            gameObject.transform.position = this.transform.position;
            gameObject.transform.rotation = this.transform.rotation;
        }
        else if (heroSkill.AnchorType == 2)
        {
            if (m_trnfTarget != null)
            {
                gameObject.transform.position = m_trnfTarget.position;
            }
            else if (heroSkill.SkillType == 2)
            {
                // With no target, a type 2 skill lands Range units ahead; Range 4 puts it 4 units
                // along transform.forward.
                gameObject.transform.position = transform.position + transform.forward * heroSkill.Range;
            }
            else if (heroSkill.SkillType == 3)
            {
                Destroy(gameObject, 3);
                return;
            }

            gameObject.transform.rotation = this.transform.rotation;
        }

        Destroy(gameObject, 3);

        if (heroSkill.SkillType == 1)
        {
            return;
        }

        gameObject.AddComponent<Rigidbody>().useGravity = false;
        gameObject.AddComponent<CSkillObject>().Init(this.AccountHeroData.AccountHeroId, heroSkill, SkillId, true);
    }

    /// <summary>
    /// Sends events only when the state changes, by comparing against Running, so callers must call
    /// this before they update Running; stopping also sends a final position.
    /// </summary>
    void MoveChanged(bool bRun)
    {
        if (Running == bRun)
            return;

        if (bRun)
        {
            InGameController.Inst.SendHeroMoveStartEventBody(AccountHeroData.AccountHeroId);
        }
        else
        {
            InGameController.Inst.SendPlayerMovement(AccountHeroData.AccountHeroId, transform.position, transform.eulerAngles.y, true);
            InGameController.Inst.SendHeroMoveEndEventBody(AccountHeroData.AccountHeroId);
        }
    }
}
