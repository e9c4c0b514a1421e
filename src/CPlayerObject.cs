/*
 * Drives a hero character in the world, both the locally controlled hero (set up by SetPlayer,
 * which sets the player flag and fetches PlayerControl) and other users' heroes (set up by
 * InitUser, which builds a HUD and takes speed from account data). Hit results from server event
 * bodies are stored on public fields and lists, then passed to InGameController when animation
 * events fire: at once for melee, or after a projectile's flight time for ranged attacks and
 * skills. Effects come from the InGame view and are tracked by name, so they can be stopped and
 * pushed back to the pool later. Pets, flight mounts and mining collectors are loaded from
 * Resources and attached by reparenting the Skin/Character transform, and RefreshMoveSpeed
 * recomputes the nav agent speed whenever ride or flight state changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System;
using System.Collections.Generic;
using ClientCommon;
using ClientCommon.ServerEventBody;

/// <summary>
/// Implements the animation event interfaces, so the Animator calls the public event methods below
/// (AttackEvent, SkillEvent, the dig and collect callbacks and so on) by name at set frames of each
/// clip.
/// </summary>
public class CPlayerObject : CObject, IAnimationEffectEventControl, IAnimationEventControl
{
    private int m_nCharId;              // character id
    private int m_nWeaponIdx;           // current weapon type index
    private bool m_bPlayer;             // playable character
    protected bool m_bCC;               // cc effect ( no action )

    public delegate void MoveSpeedChangedDelegate(float moveSpeed);
    public delegate void FlightSequenceDelegate(bool bFlying);
    public delegate void CollectDelegate(bool bCollecting);

    /// <summary>
    /// Raised by RefreshMoveSpeed with the agent speed it has just applied, after every recompute,
    /// including ones that leave the speed unchanged.
    /// </summary>
    public event MoveSpeedChangedDelegate OnChangedMoveSpeed;
    /// <summary>
    /// Raised at the start of every flight change, both instant and animated. The bool is the
    /// target state, true when taking off, and Awake subscribes the handler that sets
    /// IsInFlyingLiftSequence.
    /// </summary>
    public event FlightSequenceDelegate OnStartFlyingLiftSequence;
    public event FlightSequenceDelegate OnEndFlyingLiftSequence;
    /// <summary>
    /// Raised by the IsCollecting setter on every assignment, even when the animator bool already
    /// held that value.
    /// </summary>
    public event CollectDelegate OnChangeCollectState;

    private Transform m_trnfSkinCharacter;
    private Transform m_trnfSkin;
    private PlayerControl m_playerControl;
    private AccountHero m_accountHero;
    private Transform m_trnfHUD;
    protected Transform m_trnfDebuffEffect;
    protected Transform m_trnfHitEffect;
    protected Transform m_trnfCollectEffect;
    protected Transform m_trnfFlyCastingEffect;
    private Transform m_trnfMiddleFX;
    protected Transform m_trnfRevivalEffect;

    /// <summary>
    /// Captured by the Dead setter when the hero dies; StartRevivalInvincibilityState plays the
    /// first revive effect at this spot, not at the current position.
    /// </summary>
    private Vector3 m_vcRivivePosition;

    private RectTransform m_rtrnfHUD;

    private HeroSkill m_skillSummon;        // summon skill template

    private Vector3 m_vcTargetPosition;
    /// <summary>
    /// Running looping effects keyed by effect name. Only one instance per name can exist, so a
    /// second PlayDurationEffect with the same name is ignored until the first is stopped.
    /// </summary>
    protected Dictionary<string, Transform> m_trnfDurationEffect = new Dictionary<string, Transform>();

    private GameUI m_gameUI;

    private CPetObject m_petObject;

    private CVehicleObject m_vehicleObject;

    private CCollectorObject m_collectObject;

    public int Id { get; set; }             // client player id

    private bool m_bPredictableTarget = true;

    private int m_nKnockBackCount;
    private int m_nSkillCount;

    public int SkillId;
    /// <summary>
    /// Pending melee hit against a monster. It is consumed and set back to null by AttackEvent or
    /// by AttackProjectileCoroutine after the projectile lands, so only the latest assigned body is
    /// delivered.
    /// </summary>
    public SEBMonsterHitEventBody AttackReceiveBody;
    public SEBHeroHitEventBody AttackReceiveHeroHitBody;
    public int SkillInstanceId;
    /// <summary>
    /// Decremented, never below zero, each time SkillProjectileCoroutine starts.
    /// </summary>
    public int SkillCount;
    public int SkillReceiveCount;
    public int MountTierId;
    /// <summary>
    /// SyncHP treats zero as no recorded value and then leaves HpBar untouched.
    /// </summary>
    public int m_nLastHP;

    /// <summary>
    /// Effect names of the last enchant effect started for the weapon slot and for the shield slot.
    /// PlayWeaponEnchantEffect stops these before it starts a new one, so only one glow per slot
    /// stays active.
    /// </summary>
    private string m_strPrevWeaponName = string.Empty;
    private string m_strPrevShieldName = string.Empty;

    /// <summary>
    /// Queued skill hit results, filled from outside and drained by SkillEvent or
    /// SkillProjectileCoroutine. Bodies for the firing skill are delivered, and bodies of any other
    /// skill are sent to the hide handlers.
    /// </summary>
    public List<SEBMonsterHitEventBody> SkillReceivedBodyList = new List<SEBMonsterHitEventBody>();
    public List<SEBHeroHitEventBody> SkillReceivedPlayerBodyList = new List<SEBHeroHitEventBody>();

    public bool bCC
    {
        get
        {
            return m_bCC;
        }
    }

    public bool IsInFlyingLiftSequence { get; private set; }

    public int WeaponIndex
    {
        get
        {
            return m_nWeaponIdx;
        }
        set
        {
            m_nWeaponIdx = value;
        }
    }

    public int CharacterId
    {
        get
        {
            return m_nCharId;
        }
    }

    public AccountHero AccountHeroData
    {
        get
        {
            return m_accountHero;
        }
    }

    public HeroSkill SummonSkill
    {
        get
        {
            return m_skillSummon;
        }
        set
        {
            m_skillSummon = value;
        }
    }

    public PlayerControl playerControl
    {
        get
        {
            return m_playerControl;
        }
    }

    public Vector3 TargetPosition
    {
        get
        {
            return m_vcTargetPosition;
        }
    }

    public bool PredictableTarget
    {
        get
        {
            return m_bPredictableTarget;
        }
        set
        {
            m_bPredictableTarget = value;
        }
    }

    private RuntimeAnimatorController m_originalAnimatorController;
    private SwitchEquipment m_switchEquipment;
    private Avatar m_avatar;

    /// <summary>
    /// Setting true stores the current position for the revive effect and clears crowd control, so
    /// a stunned hero does not stay locked after revival. Setting false changes only the flag;
    /// ReviveHero clears m_bDead directly.
    /// </summary>
    public bool Dead
    {
        get
        {
            return m_bDead;
        }
        set
        {
            m_bDead = value;
            if (m_bDead)
            {
                m_vcRivivePosition = transform.position;
                m_bCC = false;
            }
        }
    }

    /// <summary>
    /// Reads the Animator's "dig" bool, which UserDigStart sets and UserStopDig or UserDigComplete
    /// clear; it is false while no Animator has been cached yet.
    /// </summary>
    public bool IsDigging
    {
        get
        {
            if (m_ani == null)
                return false;

            return m_ani.GetBool("dig");
        }
    }

    /// <summary>
    /// The getter returns false without an Animator, but the setter uses m_ani directly, so it must
    /// only be set after the Animator is cached, as UserStartCollectSmoke makes sure of.
    /// </summary>
    public bool IsCollecting
    {
        get
        {
            if (m_ani == null)
                return false;
            return m_ani.GetBool("collect");
        }

        set
        {
            // True only when the requested value differs from the current bool, so the
            // "Collector_cast01" loop is started or stopped once per real change and never
            // stacked.
            if (m_ani.GetBool("collect") == !value)
            {
                PlayDurationEffect("Collector_cast01", transform, value);
                m_ani.SetBool("collect", value);
            }

            if (OnChangeCollectState != null)
                OnChangeCollectState(value);
        }
    }

    /// <summary>
    /// Compares this hero's account id with the arena winner id held on the selected play
    /// character's config, so the same winner id is checked for the local hero and for every other
    /// hero.
    /// </summary>
    public bool IsArenaWinner
    {
        get
        {
            return m_accountHero.AccountHeroId == Config.instance.SelectedPlayCharacter.ArenaWinnerId;
        }
    }

    public Transform SkinCharacter
    {
        get
        {
            return m_trnfSkinCharacter;
        }
    }

    public Transform SkinTransform
    {
        get
        {
            return m_trnfSkin;
        }
    }

    /// <summary>
    /// Wraps NavMeshAgent.speed: it reads zero and ignores writes while no agent is present, so the
    /// speed code below needs no null checks.
    /// </summary>
    public float NavAgentMoveSpeed
    {
        get
        {
            if (m_nav == null) return 0f;

            return m_nav.speed;
        }

        set
        {
            if (m_nav != null) m_nav.speed = value;
        }
    }

    public int ContinuousKillCount { get; set; }

    /// <summary>
    /// Caches the skin hierarchy and components before any other setup, because SetPlayer, InitUser
    /// and the mount and pet code reparent m_trnfSkinCharacter and expect these bone paths to exist
    /// on the prefab.
    /// </summary>
    private void Awake()
    {
        m_trnfSkin = transform.Find("Skin");
        m_trnfSkinCharacter = m_trnfSkin.Find("Character");
        m_trnfMiddleFX = m_trnfSkinCharacter.Find("Bip01/Bip01 Pelvis/pos_middleFX");

        m_switchEquipment = GetComponent<SwitchEquipment>();

        m_nav = GetComponent<NavMeshAgent>();

        // Multicast delegates run in subscription order, and these handlers are added here first,
        // so IsInFlyingLiftSequence is already updated when later subscribers receive the same
        // event.
        OnStartFlyingLiftSequence += bFlying =>
        {
            IsInFlyingLiftSequence = true;
        };

        OnEndFlyingLiftSequence += bFlying =>
        {
            IsInFlyingLiftSequence = false;
        };
    }



    /// <summary>
    /// Returns the debuff effect to the InGame pool and detaches the hit effect so neither is
    /// destroyed along with this object, then kills the pet, which is a separate scene object that
    /// would otherwise be left behind.
    /// </summary>
    private void OnDestroy()
    {
        if (m_trnfDebuffEffect != null)
        {
            (InGameController.Inst.ControlledView as InGame).PushObjectInPool(m_trnfDebuffEffect.name, m_trnfDebuffEffect.gameObject);
            m_trnfDebuffEffect = null;
        }

        if (m_trnfHitEffect != null)
        {
            // The hit effect is only moved under the pool container and not pushed, so it survives
            // destruction of this hero without being registered as free.
            m_trnfHitEffect.SetParent(ResourceContainer.Instance.GameObjectPoolManager.containerTransform);
            m_trnfHitEffect = null;
        }

        if (m_petObject != null)
        {
            RemovePet();
        }
    }

    /// <summary>
    /// Keeps the prefab's own controller and avatar after the base Start, before SetMount or
    /// SetCollectAnimator swap runtimeAnimatorController.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        m_originalAnimatorController = this.m_ani.runtimeAnimatorController;
        m_avatar = this.m_ani.avatar;
    }

    /// <summary>
    /// Run one frame after setup by Invoke. Flight state is applied only in the Region location,
    /// and pets are refreshed last so CreatePet can see whether the hero is already flying.
    /// </summary>
    public void DelayedInitialize()
    {
        if (InGameController.Inst.Location == PlayerLocation.Region)
            UpdateFlying();

        UpdateParticipatePet();
    }

    /// <summary>
    /// Setup for the locally controlled hero: stores the account data, marks m_bPlayer, fetches
    /// PlayerControl and copies the flying and riding flags into the selected play character so
    /// RefreshMoveSpeed and UpdateFlying read the same state.
    /// </summary>
    public void SetPlayer(AccountHero hero)
    {
        m_accountHero = hero;

        if (hero.IsFlying)
        {
            NavAgentMoveSpeed = Config.instance.SelectedPlayCharacter.FlightMoveSpeed;
        }

        // Checked after the flying branch, so a hero flagged both flying and riding ends up with
        // the ride pet speed.
        if (hero.IsRiding)
        {
            NavAgentMoveSpeed = Config.instance.SelectedPlayCharacter.RidePetMoveSpeed;
        }

        // These config flags are what RefreshMoveSpeed, UpdateFlying and UpdatePetPosition read
        // for the local hero, so they must match the account data before DelayedInitialize runs.
        Config.instance.SelectedPlayCharacter.IsFlying = hero.IsFlying;
        Config.instance.SelectedPlayCharacter.IsRiding = hero.IsRiding;

        m_playerControl = GetComponent<PlayerControl>();
        m_nCharId = m_nCharId = Config.instance.SelectedPlayCharacter.CharacterId;
        m_bPlayer = true;

        // In the mine location the hero swaps to the collector animator, hides weapon enchant glow
        // and gets a collector prefab loaded by hero id, for example "Collector/3" for hero 3,
        // parented under Skin/Character.
        if (InGameController.Inst.Location == PlayerLocation.GouthanMine)
        {
            SetCollectAnimator();
            m_switchEquipment.SetActiveWeaponEnchantEffect(false);

            Transform trnfCollector = Resources.Load<Transform>("Collector/" + hero.HeroId);
            trnfCollector = Instantiate(trnfCollector, transform.position, transform.rotation) as Transform;
            trnfCollector.SetParent(transform.Find("Skin/Character"));

            m_collectObject = trnfCollector.GetComponent<CCollectorObject>();
            m_collectObject.SetOwner(this);
        }

        ContinuousKillCount = 0;

        // Delays DelayedInitialize by one frame's delta time so flight and pet setup run after
        // other components have finished their own start-up.
        Invoke("DelayedInitialize", Time.deltaTime);
    }

    /// <summary>
    /// Setup for another user's hero: leaves m_bPlayer false and PlayerControl null, builds the HUD
    /// from account fields, and sets nav speed from TotalMoveSpeed instead of the selected
    /// character config.
    /// </summary>
    public void InitUser(AccountHero hero)
    {
        m_accountHero = hero;

        print(":: User " + hero.AccountHeroId + " :: MoveSpeed : " + hero.MoveSpeed);

        m_nCharId = m_accountHero.HeroId;
        SetHUD(m_accountHero.ColoredName, m_accountHero.FameId, m_accountHero.FameTitle, m_accountHero.Tradition, m_accountHero.GuildName, m_accountHero.AchieveId, m_accountHero.AchieveTitle);

        // Fetched again in case InitUser runs before this object's Awake has cached the agent.
        if (m_nav == null) m_nav = GetComponent<NavMeshAgent>();
        NavAgentMoveSpeed = m_accountHero.TotalMoveSpeed;

        if (InGameController.Inst.Location == PlayerLocation.GouthanMine)
        {
            SetCollectAnimator();
            m_switchEquipment.SetActiveWeaponEnchantEffect(false);

            Transform trnfCollector = Resources.Load<Transform>("Collector/" + hero.HeroId);
            trnfCollector = Instantiate(trnfCollector, transform.position, transform.rotation) as Transform;
            trnfCollector.SetParent(transform.Find("Skin/Character"));

            m_collectObject = trnfCollector.GetComponent<CCollectorObject>();
            m_collectObject.SetOwner(this);
        }

        ContinuousKillCount = 0;

        Invoke("DelayedInitialize", Time.deltaTime);
    }

    /// <summary>
    /// Forwards to PlayerControl, which only the local hero has after SetPlayer; on other heroes
    /// m_playerControl stays null.
    /// </summary>
    public void UpdateTargetHp(bool bIsDie, int nHp, long lnInstanceId)
    {
        m_playerControl.UpdateTargetHpBar(bIsDie, nHp, lnInstanceId);
    }

    /// <summary>
    /// Finds the GameUI once and asks it for one HUD per client Id, then refreshes every label. It
    /// caches the RectTransform that LateUpdate and the auto-run toggles need, so those do nothing
    /// or fail until this has run once.
    /// </summary>
    public void SetHUD(string sName, int nFameId, string sFameTitle, int nTradition, string sGuildNm, int nAchieveId, string sAchieveTitle, int nBuffId = 0)
    {
        int splitCount = SceneManager.GetActiveScene().name.Split('_').Length;

        if (m_gameUI == null)
            m_gameUI = GameObject.Find("GameUI").GetComponent<GameUI>();

        if (m_trnfHUD == null)
            m_trnfHUD = m_gameUI.CreateHUD(Id);

        HUDControl hudCtrl = m_trnfHUD.GetComponent<HUDControl>();
        hudCtrl.SetHUD(sName, nFameId, sFameTitle, nTradition, sGuildNm, nAchieveId, sAchieveTitle, m_accountHero.IsGM, this.IsArenaWinner, nBuffId);

        m_rtrnfHUD = m_trnfHUD.GetComponent<RectTransform>();
    }

    /// <summary>
    /// Shows the "AutoRun" marker and hides "AutoBattle"; the two SetHUD helpers below cover the
    /// other two states, so at most one marker is visible.
    /// </summary>
    public void SetHUDAutoMove()
    {
        m_rtrnfHUD.Find("AutoRun").gameObject.SetActive(true);
        m_rtrnfHUD.Find("AutoBattle").gameObject.SetActive(false);
    }

    public void SetHUDAutoBattle()
    {
        m_rtrnfHUD.Find("AutoRun").gameObject.SetActive(false);
        m_rtrnfHUD.Find("AutoBattle").gameObject.SetActive(true);
    }

    public void SetHUDStopAuto()
    {
        m_rtrnfHUD.Find("AutoRun").gameObject.SetActive(false);
        m_rtrnfHUD.Find("AutoBattle").gameObject.SetActive(false);
    }

    /// <summary>
    /// Redraws the HUD from the current account data. It passes no buff id, so HUDControl gets its
    /// default, and it needs the HUD created by SetHUD first.
    /// </summary>
    public void UpdateHud()
    {
        HUDControl hudCtrl = m_trnfHUD.GetComponent<HUDControl>();
        hudCtrl.SetHUD(m_accountHero.ColoredName, m_accountHero.FameId, m_accountHero.FameTitle, m_accountHero.Tradition, m_accountHero.GuildName, m_accountHero.AchieveId, m_accountHero.AchieveTitle, m_accountHero.IsGM, this.IsArenaWinner);
    }

    public void UpdateHudName(string sName)
    {
        HUDControl hudCtrl = m_trnfHUD.GetComponent<HUDControl>();
        hudCtrl.SetHUD(sName, m_accountHero.FameId, m_accountHero.FameTitle, m_accountHero.Tradition, m_accountHero.GuildName, m_accountHero.AchieveId, m_accountHero.AchieveTitle, m_accountHero.IsGM, this.IsArenaWinner);
    }

    /// <summary>
    /// Also resets current HP and the HP bar to the new maximum, so a level up always shows a full
    /// bar.
    /// </summary>
    public void LevelChange(int nLevel, int nMaxHp)
    {
        m_accountHero.Level = nLevel;
        m_accountHero.MaxHp = nMaxHp;
        m_accountHero.Hp = nMaxHp;
        m_accountHero.HpBar = nMaxHp;
    }

    /// <summary>
    /// The effect plays for every hero, but the sound only for the local one and never while the
    /// loading screen is up.
    /// </summary>
    public void PlayLevelUpEffect()
    {
        PlayCompleteEffect("mflyff_levelUP");
        if (m_bPlayer && !m_gameUI.LoadingCtrl.IsLoadingActiveSelf)
            SoundController.Instance.PlayPlayerSound("sound_p_levelup", 0.5f);
    }

    public void PlayFlyCastingEffect(bool isPlay = true)
    {
        PlayDurationEffect("Fly_cast01", transform, isPlay);
    }

    public void PlayFlyCastingCompleteEffect()
    {
        PlayCompleteEffect("Fly_cast02");
    }

    /// <summary>
    /// Spawns at the spine fx bone's position and stays parented to it, so the effect follows the
    /// upper body.
    /// </summary>
    public void PlayUpperEffect()
    {
        Transform trnfEffPos = m_trnfSkinCharacter.Find("Bip01/Bip01 Pelvis/Bip01 Spine/pos_fx1");
        PlayDurationEffect("mflyff_UpperFX", trnfEffPos, true, true);
    }

    /// <summary>
    /// Picks the enchant effect for a gear slot (6 for the weapon, 7 for the shield) from the slot,
    /// this hero's character id and a weapon variant, stops the slot's previous effect and starts
    /// the new one on the matching hand box. Returns the running effect's transform, or null when
    /// none is running under the built name.
    /// </summary>
    public Transform PlayWeaponEnchantEffect(int nSlotId, int nEnchantLevel)
    {
        int nWeaponId = 0;
        // Variant 1 is chosen for a nonzero gear id whose thousands part is even: gear id 2005
        // gives 2005 / 1000 = 2 and 2 % 2 = 0, so variant 1; gear id 1005 gives 1 and stays
        // variant 0.
        if (m_switchEquipment.GetGearid(nSlotId) != 0 && ((m_switchEquipment.GetGearid(nSlotId) / 1000) % 2) == 0)
        {
            nWeaponId = 1;
        }

        Transform trnfBoxCurrent = m_trnfSkinCharacter.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/weapon_box01");
        Transform trnfBoxSub = m_trnfSkinCharacter.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand/weapon_box02");
        // Only the first entry is read, as the minimum enchant level that shows an effect.
        int[] sectorArray = new int[3] { 11, 13, 15 };

        Transform trnfBox = trnfBoxCurrent;
        string sType = string.Empty;
        Vector3 vcPos = new Vector3(0f, 0f, 0f);
        Vector3 vcRot = new Vector3(0f, 0f, 0f);

        // Slot 7 always uses the "shield" type on the left-hand box, whatever the character id.
        if (nSlotId == 7)
        {
            sType = "shield";
            trnfBox = trnfBoxSub;
        }
        else if ((m_nCharId == 1 && nWeaponId == 0) || (m_nCharId == 2 && nWeaponId == 1) || (m_nCharId == 3 && nWeaponId == 0))
        {
            sType = "swd";

            if (m_nCharId == 1 && nWeaponId == 0)
            {
                vcRot = new Vector3(90f, 0f, 0f);
            }
            else if (m_nCharId == 2 && nWeaponId == 1)
            {
                vcPos = new Vector3(0f, 0f, -0.35f);
                vcRot = new Vector3(90f, 5f, 0f);
            }
            else
            {
                vcPos = new Vector3(0f, 0f, -0.2f);
                vcRot = new Vector3(90f, 0f, 0f);
            }
        }
        else if ((m_nCharId == 1 && nWeaponId == 1) || (m_nCharId == 3 && nWeaponId == 1))
        {
            sType = "axi";
            if (m_nCharId == 3 && nWeaponId == 1)
            {
                vcPos = new Vector3(0f, 0f, -0.45f);
            }
            vcRot = new Vector3(90f, 0f, 0f);
        }
        else if (m_nCharId == 2 && nWeaponId == 0)
        {
            sType = "bow";
            trnfBox = trnfBoxSub;
        }

        // A new weapon-slot effect first stops the last weapon effect by its stored name.
        if(nSlotId == 6)
        {
            StopDurationEffect(m_strPrevWeaponName);
        }

        // The shield effect is also stopped when the current character and variant pair is one
        // that takes a left-hand or two-handed slot type, so the old shield glow does not stay on
        // the box.
        if (nSlotId == 7 || (m_nCharId == 1 && nWeaponId == 1) || (m_nCharId == 2 && nWeaponId == 0) || (m_nCharId == 2 && nWeaponId == 1) || (m_nCharId == 3 && nWeaponId == 1))
        {
            StopDurationEffect(m_strPrevShieldName);
        }

        // Below level 11 nothing is played, but the name is still recorded below, so the next
        // call's stop finds no running entry and does nothing.
        if (nEnchantLevel >= sectorArray[0])
        {
            // Levels 12 and 14 reuse the assets of 11 and 13: level 12 on a "swd" builds
            // "wfx_swd_11", while level 15 keeps "wfx_swd_15".
            if (nEnchantLevel == 12) nEnchantLevel = 11;
            if (nEnchantLevel == 14) nEnchantLevel = 13;

            PlayDurationEffect("wfx_" + sType + "_" + nEnchantLevel, trnfBox, true, true, vcPos, vcRot);
        }

        // Any slot other than 6 is recorded as the shield effect.
        if (nSlotId == 6)
            m_strPrevWeaponName = "wfx_" + sType + "_" + nEnchantLevel;
        else
            m_strPrevShieldName = "wfx_" + sType + "_" + nEnchantLevel;        

        if (m_trnfDurationEffect.ContainsKey("wfx_" + sType + "_" + nEnchantLevel))
            return m_trnfDurationEffect["wfx_" + sType + "_" + nEnchantLevel];
        else
            return null;
    }

    /// <summary>
    /// Stops the named duration effect only if it is running, so passing an unknown or empty name
    /// is harmless.
    /// </summary>
    public void StopDurationEffect(string effectName)
    {
        if(m_trnfDurationEffect.ContainsKey(effectName))
        {
            PlayDurationEffect(effectName, transform, false);
        }
    }

    /// <summary>
    /// Starts (isPlay true) or stops (false) a looping effect tracked by name. isParentPos chooses
    /// whether it spawns at the parent's or at this hero's position, then it is attached to
    /// trnfParent, or to this hero when trnfParent is null, with the optional offset and rotation
    /// applied.
    /// </summary>
    public void PlayDurationEffect(string effectName, Transform trnfParent, bool isPlay = true, bool isParentPos = false, Vector3? vecPos = null, Vector3? rotation = null)
    {
        Vector3 vcPos = new Vector3();
        Vector3 vcRot = new Vector3();

        if (isPlay)
        {
            // An effect already running under this name is left as it is, so repeated calls do not
            // stack copies.
            if (m_trnfDurationEffect.ContainsKey(effectName))
                return;

            if (isParentPos)
                m_trnfDurationEffect.Add(effectName, (InGameController.Inst.ControlledView as InGame).PlayCommonEffect(effectName, trnfParent.position, trnfParent.rotation));
            else
                m_trnfDurationEffect.Add(effectName, (InGameController.Inst.ControlledView as InGame).PlayCommonEffect(effectName, transform.position, transform.rotation));

            // Without a parent the offset is added to this hero's world position; with a parent
            // below it is set as a local position relative to that parent.
            if (trnfParent == null)
            {
                m_trnfDurationEffect[effectName].SetParent(transform);

                if (vecPos != null)
                {
                    vcPos = vecPos.Value;
                    m_trnfDurationEffect[effectName].transform.position = transform.position + vcPos;
                }

                if (rotation != null)
                {
                    vcRot = rotation.Value;
                    // Rotate turns the effect relative to the rotation it spawned with, so a
                    // rotation of (90, 0, 0) tilts it by 90 degrees rather than setting an
                    // absolute angle.
                    m_trnfDurationEffect[effectName].Rotate(vcRot);
                }
            }
            else
            {
                m_trnfDurationEffect[effectName].SetParent(trnfParent);

                if (vecPos != null)
                {
                    vcPos = vecPos.Value;
                    m_trnfDurationEffect[effectName].transform.localPosition = vcPos;
                }

                if (rotation != null)
                {
                    vcRot = rotation.Value;
                    m_trnfDurationEffect[effectName].Rotate(vcRot);
                }
            }
        }
        else
        {
            // Stopping pushes the effect back under the "effect_common:" pool key with the same
            // name it was created from, then forgets it so the name can be played again.
            if (m_trnfDurationEffect.ContainsKey(effectName))
            {
                ResourceContainer.Instance.GameObjectPoolManager.PushObject("effect_common:" + effectName, m_trnfDurationEffect[effectName].gameObject);
                m_trnfDurationEffect.Remove(effectName);
            }
        }        
    }

    /// <summary>
    /// Fire-and-forget effect with a 3 second lifetime, parented so it moves with the hero; nothing
    /// tracks it, so it cannot be stopped early.
    /// </summary>
    public void PlayCompleteEffect(string effectName)
    {
        Transform trnfTmp = (InGameController.Inst.ControlledView as InGame).PlayCommonEffect(effectName, transform.position, transform.rotation, 3f);

        trnfTmp.SetParent(transform);
    }

    /// <summary>
    /// Runs after movement each frame to place the HUD above the hero in canvas space; it does
    /// nothing until SetHUD has created the HUD and while no main camera exists.
    /// </summary>
    private void LateUpdate()
    {
        if (m_rtrnfHUD == null || Camera.main == null)
            return;

        // An angle over 90 degrees between the camera's forward and the direction to the hero
        // means the hero is behind the camera, where WorldToScreenPoint would mirror the label, so
        // the HUD is hidden; it is shown again once the angle drops under 90.
        if (m_rtrnfHUD.gameObject.activeInHierarchy &&
            Vector3.Angle(Camera.main.transform.forward, transform.position - Camera.main.transform.position) > 90f)
        {
            m_rtrnfHUD.gameObject.SetActive(false);
        }
        else if (!m_rtrnfHUD.gameObject.activeInHierarchy &&
            Vector3.Angle(Camera.main.transform.forward, transform.position - Camera.main.transform.position) < 90f)
        {
            m_rtrnfHUD.gameObject.SetActive(true);
        }

        if (m_rtrnfHUD.gameObject.activeInHierarchy)
        {
            Vector3 v = transform.position;
            // The label anchor sits 2.3 units above the hero's origin; when riding, the pet mesh's
            // half height is added so the label clears the mount.
            v.y += 2.3f;

            if (m_petObject != null && m_accountHero.IsRiding)
            {
                v.y += m_petObject.GetComponentInChildren<SkinnedMeshRenderer>().bounds.extents.y;
            }

            // Screen pixels are divided by the canvas scale factor: a screen x of 960 with a scale
            // factor of 1.5 gives an anchored x of 640.
            m_rtrnfHUD.anchoredPosition3D = new Vector3(Camera.main.WorldToScreenPoint(v).x / m_gameUI.canvas.scaleFactor, Camera.main.WorldToScreenPoint(v).y / m_gameUI.canvas.scaleFactor, 0f);
        }
    }

    /// <summary>
    /// Recomputes nav speed from the current mode and notifies OnChangedMoveSpeed. The local hero
    /// (PlayerControl present) reads the config in priority flying, riding, then TotalMoveSpeed;
    /// other heroes always get their account TotalMoveSpeed, even when riding or flying.
    /// </summary>
    public void RefreshMoveSpeed()
    {
        if (m_playerControl != null)
        {
            if (Config.instance.SelectedPlayCharacter.IsFlying)
            {
                NavAgentMoveSpeed = Config.instance.SelectedPlayCharacter.FlightMoveSpeed;
            }
            else if (Config.instance.SelectedPlayCharacter.IsRiding)
            {
                NavAgentMoveSpeed = Config.instance.SelectedPlayCharacter.RidePetMoveSpeed;
            }
            else
            {
                NavAgentMoveSpeed = Config.instance.SelectedPlayCharacter.TotalMoveSpeed;
            }
        }
        else
        {
            NavAgentMoveSpeed = AccountHeroData.TotalMoveSpeed;
        }

        if (OnChangedMoveSpeed != null)
        {
            OnChangedMoveSpeed(NavAgentMoveSpeed);
        }
    }

    /// <summary>
    /// Teleports the hero. With an agent present it is disabled around the assignment, because an
    /// enabled NavMeshAgent keeps driving the transform and would pull it back to its own position.
    /// </summary>
    public override void SetPositionByForce(Vector3 position, float fRotationY = -1)
    {
        if (m_nav == null)
        {
            transform.position = position;
            return;
        }

        m_nav.enabled = false;
        this.transform.position = position;
        m_nav.enabled = true;
        // A zero Move after re-enabling makes the agent take up the new position right away.
        m_nav.Move(Vector3.zero);

        // -1 is the sentinel for keeping the current facing; any other value sets the yaw in
        // degrees.
        if (fRotationY != -1)
        {
            Vector3 v = this.transform.eulerAngles;
            v.y = fRotationY;
            this.transform.eulerAngles = v;
        }
    }

    /// <summary>
    /// Plays a skill received for this hero: faces the given yaw, looks up the skill template and
    /// stores the target point for SkillEffectEvent, then fires the animator trigger for the
    /// skill's action slot.
    /// </summary>
    public override void UpdateSkill(float fRotationY, int nSkillId, Vector3 targetPosition)
    {
        Vector3 v = transform.eulerAngles;
        v.y = fRotationY;
        transform.eulerAngles = v;

        if (m_ani == null)
            m_ani = GetComponent<Animator>();

        m_skillSummon = Config.instance.HeroSkillList.Find(a => a.HeroSkillId == nSkillId);

        m_vcTargetPosition = targetPosition;

        SkillId = nSkillId;
        // Skill ids map to five action slots by remainder: id 7 gives 7 % 5 = 2 and trigger
        // "skill2", while id 10 gives 0, which is moved to 5, so trigger "skill5".
        int nSkillActionId = nSkillId % 5;
        if (nSkillActionId == 0)
            nSkillActionId = 5;

        m_state = ActorState.Attack;
        Running = false;
        m_ani.SetTrigger("skill" + nSkillActionId);
    }

    public override void AddDamage(int nDmg, int nCharIdx = 0, int nWeaponIdx = 0)
    { }

    /// <summary>
    /// Only the local hero's config HP is raised; for other heroes this does nothing.
    /// </summary>
    public override void AddHp(int nHeal)
    {
        if (m_bPlayer)
        {
            Config.instance.SelectedPlayCharacter.Hp += nHeal;
            Config.instance.SelectedPlayCharacter.HpBar += nHeal;
        }
    }

    public override void AddSkillDamage(int nDmg)
    {
    }

    /// <summary>
    /// The clip name is built from the character id, for example "sound_p_2_Die" for character 2,
    /// and played with distance falloff at the hero's position, skipped while loading.
    /// </summary>
    public override void PlayDeadSound()
    {
        if (m_gameUI.LoadingCtrl.IsLoadingActiveSelf)
            return;

        SoundController.Instance.PlayPlayerSoundFalloff("sound_p_" + CharacterId + "_Die", transform.position);
    }

    public void PlayGetItemSound()
    {
        if (m_gameUI.LoadingCtrl.IsLoadingActiveSelf)
            return;

        SoundController.Instance.PlayPlayerSoundFalloff("sound_gui_sorting", transform.position);
    }

    public void PlayDropUniqueItemSound()
    {
        if (m_gameUI.LoadingCtrl.IsLoadingActiveSelf)
            return;

        SoundController.Instance.PlayPlayerSoundFalloff("sound_p_drop_unique", transform.position);
    }
    #region ICharacterObjectControl member


    /// <summary>
    /// Same effect cleanup as OnDestroy but leaves the pet and the object alive.
    /// </summary>
    public void RemoveEffect()
    {
        if (m_trnfDebuffEffect != null)
        {
            (InGameController.Inst.ControlledView as InGame).PushObjectInPool(m_trnfDebuffEffect.name, m_trnfDebuffEffect.gameObject);
            m_trnfDebuffEffect = null;
        }

        if (m_trnfHitEffect != null)
        {
            m_trnfHitEffect.SetParent(ResourceContainer.Instance.GameObjectPoolManager.containerTransform);
            m_trnfHitEffect = null;
        }
    }

    /// <summary>
    /// Full teardown of this hero: destroys the HUD, returns effects, kills the pet, lands any
    /// mount instantly, then tags the object "Dead" before destroying it.
    /// </summary>
    public override void RemoveObject()
    {
        if (m_trnfHUD != null)
        {
            Destroy(m_rtrnfHUD.gameObject);
        }

        if (m_trnfDebuffEffect != null)
        {
            (InGameController.Inst.ControlledView as InGame).PushObjectInPool(m_trnfDebuffEffect.name, m_trnfDebuffEffect.gameObject);
            m_trnfDebuffEffect = null;
        }

        if (m_trnfHitEffect != null)
        {
            m_trnfHitEffect.SetParent(ResourceContainer.Instance.GameObjectPoolManager.containerTransform);
            m_trnfHitEffect = null;
        }

        if (m_petObject != null)
        {
            RemovePet();
        }

        // Lands without animation so the mount is detached and the animator reset before
        // destruction; bSend is passed as true, but only the animated path sends anything to the
        // server.
        if (m_vehicleObject != null)
        {
            UpdateFlying(false, false, true);
        }

        if (this != null)
        {
            // The "Dead" tag takes effect at once, while Destroy finishes at the end of the frame,
            // so DigMineral and CollectSmoke already refuse work on this object in between.
            this.tag = "Dead";
            Destroy(gameObject);
        }
    }

    #region ICharacterObjectControl member

    /// <summary>
    /// Records the state instance so RemoveAbnormalState can find it by instance id, then applies
    /// the type's visual and gameplay effect. Types 2, 9 and 11 only affect the local hero and add
    /// buffs of kind 1, 2 and 3 to the config.
    /// </summary>
    public override void AddAbnormalState(AbnormalState abnormalState, long lnAbnormalStateInstanceId, int nSkillLevel, int nSkillId, int attackerid = 0)
    {
        AbnormalStateInstance abnormalStateInstance = new AbnormalStateInstance();
        abnormalStateInstance.abnormalStateInstance = abnormalState;
        abnormalStateInstance.AbnormalStateInstanceId = lnAbnormalStateInstanceId;

        m_listAbnormalState.Add(abnormalStateInstance);

        // Buff expiry as an absolute realtimeSinceStartup value: a 10 second duration added at
        // time 250 expires at 260.
        float remainingTime = abnormalState.Duration + Time.realtimeSinceStartup;

        // Per-level scaled factor times 10000: factor 0.1, per-level 0.02 and skill level 3 give
        // (0.1 + 0.04) * 10000 = 1400, the value passed to AddBuff.
        float factor = (abnormalState.Factor + (abnormalState.FactorPerLevel * (nSkillLevel - 1))) * 10000f;
        Debug.Log(abnormalState.Factor + ":" + abnormalState.FactorPerLevel + ":" + nSkillLevel);

        GameUI gameUI = FindObjectOfType(typeof(GameUI)) as GameUI;
        Debug.Log("abnormalState.Type : " + abnormalState.Type);

        switch (abnormalState.Type)
        {
            case 1: // slow

                if (m_trnfDebuffEffect != null)
                {
                    (InGameController.Inst.ControlledView as InGame).PushObjectInPool(m_trnfDebuffEffect.name, m_trnfDebuffEffect.gameObject);
                }
                // A skill-specific slow effect is tried first, for example type 1 and skill 7 give
                // "mflyff_debuff_1_Skill07", and the generic "mflyff_debuff_1" is used when that
                // returns null.
                m_trnfDebuffEffect = (InGameController.Inst.ControlledView as InGame).PlayCommonEffect("mflyff_debuff_" + abnormalState.Type + "_Skill" + nSkillId.ToString("00"), transform.position, Quaternion.identity, 0f);

                if (m_trnfDebuffEffect == null)
                    m_trnfDebuffEffect = (InGameController.Inst.ControlledView as InGame).PlayCommonEffect("mflyff_debuff_" + abnormalState.Type, transform.position, Quaternion.identity, 0f);

                // Multiplies the agent's current speed, so speed 6 with a scaled factor of 0.7
                // becomes 4.2; a second slow multiplies again, and RemoveAbnormalState recomputes
                // from scratch through RefreshMoveSpeed.
                NavAgentMoveSpeed = m_nav.speed * (abnormalState.Factor + (abnormalState.FactorPerLevel * (nSkillLevel - 1)));

                break;

            case 2: // strengthen
                // Saves battle power before adding the buff, then refreshes the buff UI.
                if (m_bPlayer)
                {
                    m_playerControl.UseBuffSkill(true, 2);
                    gameUI.SaveCurrentBattlePower();

                    Config.instance.SelectedPlayCharacter.AddBuff(1, factor, remainingTime);

                    gameUI.UpdateBuffs();
                }
                break;

            case 3:
                break;

            case 4: // stun

                if (m_trnfDebuffEffect != null)
                {
                    (InGameController.Inst.ControlledView as InGame).PushObjectInPool(m_trnfDebuffEffect.name, m_trnfDebuffEffect.gameObject);
                }
                // The stun effect is spawned 2 units above the hero and parented so it follows.
                m_trnfDebuffEffect = (InGameController.Inst.ControlledView as InGame).PlayCommonEffect("mflyff_debuff_4", transform.position + Vector3.up * 2f, Quaternion.identity, 0f);
                m_trnfDebuffEffect.SetParent(transform);

                // Sets crowd control, clears queued attack and skill triggers and stops running,
                // so no queued action plays once the stun ends.
                m_bCC = true;
                AniResetTrigger();
                Running = false;

                break;

            case 5: // knock back
            case 6: // suppress
            case 7: // attract

                // Knock back, suppress and attract share one effect path keyed by type number and
                // only change visuals here.
                if (m_trnfDebuffEffect != null)
                {
                    (InGameController.Inst.ControlledView as InGame).PushObjectInPool(m_trnfDebuffEffect.name, m_trnfDebuffEffect.gameObject);
                }
                m_trnfDebuffEffect = (InGameController.Inst.ControlledView as InGame).PlayCommonEffect("mflyff_debuff_" + abnormalState.Type, transform.position, Quaternion.identity, 0f);
                m_trnfDebuffEffect.SetParent(transform);

                Transform trnfMiddleFX = transform.FindChild("pos_middleFX");

                break;

            case 9: // Magic power enhancement
                if (m_bPlayer)
                {
                    m_playerControl.UseBuffSkill(true, 9);
                    gameUI.SaveCurrentBattlePower();

                    Config.instance.SelectedPlayCharacter.AddBuff(2, factor, remainingTime);
                    gameUI.UpdateBuffs();
                }
                break;

            case 11: // cancel buff effect
                if (m_bPlayer)
                {
                    m_playerControl.UseBuffSkill(true, 11);
                    gameUI.SaveCurrentBattlePower();

                    Config.instance.SelectedPlayCharacter.AddBuff(3, factor, remainingTime);
                    gameUI.UpdateBuffs();
                }
                break;
        }
    }

    /// <summary>
    /// Removes the state with this instance id and does nothing for unknown ids. The single shared
    /// debuff effect is cleared for any removed type, then the type's own effect is undone.
    /// </summary>
    public override void RemoveAbnormalState(long lnAbnormalStateInstanceId, object body = null)
    {
        AbnormalStateInstance abnormalStateInstance = abnormalStateInstance = m_listAbnormalState.Find(a => a.AbnormalStateInstanceId == lnAbnormalStateInstanceId);
        if (abnormalStateInstance != null)
        {
            m_listAbnormalState.Remove(abnormalStateInstance);

            if (m_trnfDebuffEffect != null)
            {
                (InGameController.Inst.ControlledView as InGame).PushObjectInPool(m_trnfDebuffEffect.name, m_trnfDebuffEffect.gameObject);
                m_trnfDebuffEffect = null;
            }

            switch (abnormalStateInstance.abnormalStateInstance.Type)
            {
                case 1: // slow
                    RefreshMoveSpeed();
                    break;
                case 2: // strengthen
                    if (m_bPlayer)
                    {
                        m_playerControl.UseBuffSkill(false, 2);
                    }
                    break;

                // Speed is recomputed before crowd control is cleared, and the GameUI is told the
                // hero may move again.
                case 3: // weaken
                case 4: // stun
                    RefreshMoveSpeed();
                    m_bCC = false;

                    m_gameUI.IsMovable = true;
                    break;
                case 5: // knock back
                case 6: // suppress
                case 7: // attract

                    break;

                case 9:
                    Debug.Log("Remove");
                    if (m_bPlayer)
                    {
                        m_playerControl.UseBuffSkill(false, 9);
                    }
                    break;
                case 11:
                    if (m_bPlayer)
                    {
                        m_playerControl.UseBuffSkill(false, 11);
                    }
                    break;
            }
        }
    }

    #endregion

    #endregion

    /// <summary>
    /// Plays a 3 second one-shot at the death position and a second effect on the pelvis fx bone
    /// that outlives the invincibility time by half a second; Dead must have been set true earlier
    /// so the stored position is valid.
    /// </summary>
    public void StartRevivalInvincibilityState(float fRevivalInvincibilityRemainingTime)
    {
        (InGameController.Inst.ControlledView as InGame).PlayCommonEffect("mflyff_buff_rivive01", m_vcRivivePosition, Quaternion.identity, 3f);

        m_trnfRevivalEffect = (InGameController.Inst.ControlledView as InGame).PlayCommonEffect("mflyff_buff_rivive02", m_trnfMiddleFX.position, Quaternion.identity, fRevivalInvincibilityRemainingTime + 0.5f);
        m_trnfRevivalEffect.SetParent(m_trnfMiddleFX);
    }

    #region IAnimationEffectEvent member

    /// <summary>
    /// Animation callbacks for digging and smoke collecting. Stop requests for the local hero go
    /// through PlayerControl, while other heroes update the animator directly.
    /// </summary>
    public void UserDigStart()
    {
        if (m_ani == null)
            m_ani = GetComponent<Animator>();

        m_ani.SetBool("dig", true);
    }

    public void UserStopDig()
    {
        if (m_ani == null)
            m_ani = GetComponent<Animator>();

        if (m_bPlayer)
        {
            m_playerControl.StopDigging();
        }
        else
        {
            m_ani.SetBool("dig", false);
        }
    }

    /// <summary>
    /// Uses m_ani without the lazy fetch, so a dig must have started through UserDigStart first.
    /// </summary>
    public void UserDigComplete()
    {
        m_ani.SetBool("dig", false);
    }

    public void UserStartCollectSmoke()
    {
        if (m_ani == null)
            m_ani = GetComponent<Animator>();

        IsCollecting = true;
    }

    public void UserStopCollectSmoke()
    {
        if (m_ani == null)
            m_ani = GetComponent<Animator>();

        if (m_bPlayer)
        {
            m_playerControl.StopCollectingSmoke();
        }
        else
        {
            IsCollecting = false;
        }
    }

    /// <summary>
    /// Clears collecting through the property so OnChangeCollectState fires, then plays the
    /// finishing effect.
    /// </summary>
    public void UserCompleteCollectSmoke()
    {
        IsCollecting = false;
        PlayCompleteEffect("Collector_cast02");
    }

    #endregion

    /// <summary>
    /// Ignored once RemoveObject has tagged this hero "Dead"; otherwise forwarded to PlayerControl,
    /// which only the local hero has.
    /// </summary>
    public void DigMineral(Transform trnf, int nMineralId, long lnInstanceId)
    {
        if (CompareTag("Dead"))
            return;

        m_playerControl.DigMineral(trnf, nMineralId, lnInstanceId);
    }

    public void CollectSmoke(Transform trnf, int nArrangeId, long lnInstanceId)
    {
        if (CompareTag("Dead"))
            return;

        m_playerControl.CollectSmoke(trnf, nArrangeId, lnInstanceId);
    }

    /// <summary>
    /// Casts from one unit above the hero toward the local hero's current target, or straight ahead
    /// otherwise, hitting only the "Mob" layer; the range argument is multiplied by the projectile
    /// fixed speed. Returns a default hit with a null collider when nothing is struck.
    /// </summary>
    public RaycastHit GetProjectileHit(float distance)
    {
        Vector3 v = new Vector3();

        if (m_bPlayer && playerControl.Target != null)
        {
            v = (playerControl.Target.transform.position - transform.position).normalized;
        }
        else
        {
            v = transform.forward;
        }

        Ray ray = new Ray(transform.position + Vector3.up, v);

        RaycastHit hit = new RaycastHit();
        Physics.Raycast(ray, out hit, CProjectileEffect.FixedSpeed * distance, 1 << LayerMask.NameToLayer("Mob"));

        // Editor-only debug line, drawn to the hit point or at the given distance when nothing was
        // hit.
        Debug.DrawRay(ray.origin, ray.direction * (hit.collider != null ? Vector3.Distance(ray.origin, hit.point) : distance), Color.red, CProjectileEffect.MaxLifeTime);

        return hit;
    }

    #region PET

    /// <summary>
    /// Replaces the current pet with a synchronous load of the pet prefab; nothing is spawned while
    /// flying or when the prefab is missing, for example id 12 loads "Pet/Pet_0012".
    /// </summary>
    public void CreatePet(int nPetId)
    {
        RemovePet();

        if (m_accountHero.IsFlying)
            return;

        GameObject petObj = Resources.Load<GameObject>("Pet/Pet_" + nPetId.ToString("0000"));

        if (petObj == null)
            return;

        // Spawns one unit behind the hero; UpdatePetPosition keeps it at that offset afterwards.
        petObj = Instantiate(petObj, transform.position - transform.forward, Quaternion.identity) as GameObject;
        Transform trnfPet = petObj.transform;
        trnfPet.name = AccountHeroData.AccountHeroId + "_Pet" + nPetId.ToString("0000");

        int nGrade = Config.instance.PetList.Find(p => p.PetId == nPetId).PetPhase.PhaseId;
        // Higher phases shrink the pet by 0.15 per phase: phase 2 gives a scale of 1 - 0.3 = 0.7.
        trnfPet.localScale = Vector3.one - Vector3.one * nGrade * 0.15f;
        m_petObject = trnfPet.GetComponent<CPetObject>();
        m_petObject.SetOwner(this);
    }

    /// <summary>
    /// Asynchronous version of CreatePet that afterwards sets the ride state by nType: 0 derives it
    /// from account data, 1 does the same and also ends PlayerControl's riding sequence and applies
    /// ride speed, 2 mounts directly. Type 1 uses playerControl, so it is only meant for the local
    /// hero.
    /// </summary>
    public IEnumerator CreatePetAsync(int nPetId, int nType)
    {
        Debug.Log("CreatePetAsync : " + nPetId + " : " + nType + ":" + AccountHeroData.AccountHeroId);
        RemovePet();

        if (m_accountHero.IsFlying)
            yield break;

        ResourceRequest req = Resources.LoadAsync<GameObject>("Pet/Pet_" + nPetId.ToString("0000"));

        // Waits for the load to finish across frames; the hero may change state in the meantime,
        // and the flying check above is not repeated.
        yield return req;

        if (req.asset == null)
            yield break;

        GameObject petObj = Instantiate(req.asset as GameObject, transform.position - transform.forward, Quaternion.identity) as GameObject;
        Transform trnfPet = petObj.transform;
        trnfPet.name = AccountHeroData.AccountHeroId + "_Pet" + nPetId.ToString("0000");

        int nGrade = Config.instance.PetList.Find(p => p.PetId == nPetId).PetPhase.PhaseId;
        trnfPet.localScale = Vector3.one - Vector3.one * nGrade * 0.15f;
        m_petObject = trnfPet.GetComponent<CPetObject>();
        m_petObject.SetOwner(this);

        // Type 0 leads to UpdateRidePet, which for a riding hero calls StartRidePet and so starts
        // this coroutine again with type 2; that second run mounts and does not loop further.
        switch (nType)
        {
            case 0:
                UpdateRidePet();
                break;
            case 1:
                UpdateRidePet();
                playerControl.IsRidingSequence = false;

                NavAgentMoveSpeed = Config.instance.SelectedPlayCharacter.RidePetMoveSpeed;
                break;
            // Mounting sets the animator "ride" bool and parents the character under the pet's
            // ride point at zero local offset.
            case 2:
                if (m_ani == null)
                    m_ani = GetComponent<Animator>();

                if (m_trnfSkinCharacter != null)
                {
                    m_ani.SetBool("ride", true);
                    m_petObject.StartRiding();
                    m_trnfSkinCharacter.SetParent(m_petObject.RidePositionTransform);
                    m_trnfSkinCharacter.localPosition = Vector3.zero;
                }
                break;
        }
    }

    /// <summary>
    /// Asks the pet to kill itself; the reference is not cleared here.
    /// </summary>
    public void RemovePet()
    {
        if (m_petObject == null)
            return;

        m_petObject.Kill();
    }

    /// <summary>
    /// Spawns or clears the hero's active pet from account data. PlayerPrefs flags can turn pets
    /// off separately for the local hero and for other users, and then any ride is ended and the
    /// pet removed.
    /// </summary>
    public void UpdateParticipatePet()
    {
        // && binds tighter than ||, so this reads as (local hero and own pet disabled) or (other
        // hero and other users disabled).
        if (m_bPlayer && PlayerPrefs.GetInt("NotLoadingMyPetId", 0) == 1 ||
            !m_bPlayer && PlayerPrefs.GetInt("NotLoadingUserId", 0) == 1)
        {
            EndRidePet();
            RemovePet();
            UpdateRidePet();
            return;
        }

        int nParticipatePetId = m_accountHero.ParticipatePetId;

        if (nParticipatePetId != 0)
        {
            StartCoroutine(CreatePetAsync(nParticipatePetId, 0));
        }
        else
        {
            EndRidePet();
            RemovePet();
            UpdateRidePet();
        }
    }

    /// <summary>
    /// Keeps the pet one unit behind the hero when not riding; a riding pet carries the hero
    /// instead, and the local hero's pet is removed once the hero flies.
    /// </summary>
    public void UpdatePetPosition()
    {
        if (m_petObject == null)
            return;
        if (m_bPlayer && Config.instance.SelectedPlayCharacter.IsRiding)
            return;
        if (!m_bPlayer && m_accountHero.IsRiding)
            return;

        if (m_bPlayer && Config.instance.SelectedPlayCharacter.IsFlying)
        {
            RemovePet();
            return;
        }

        m_petObject.Position = transform.position - transform.forward;
    }

    /// <summary>
    /// Applies account riding state: riding starts the pet mount, otherwise speed is recomputed and
    /// any mount is undone. Other users are skipped entirely when their loading is turned off.
    /// </summary>
    public void UpdateRidePet()
    {
        if (!m_bPlayer && PlayerPrefs.GetInt("NotLoadingUserId", 0) == 1)
            return;

        bool bRiding = m_accountHero.IsRiding;

        if (bRiding)
        {
            StartRidePet();
        }
        else
        {
            RefreshMoveSpeed();
            EndRidePet();

        }
    }

    /// <summary>
    /// The check passes when a pet object exists even if the account has no participating pet id;
    /// in that case CreatePetAsync removes the pet and then tries to load pet id 0.
    /// </summary>
    public void StartRidePet()
    {
        if (m_petObject == null && this.AccountHeroData.ParticipatePetId == 0)
        {
            Debug.Log("Hero :: " + this.name + " 's participatePet is NULL");
            return;
        }

        StartCoroutine(CreatePetAsync(AccountHeroData.ParticipatePetId, 2));
    }

    /// <summary>
    /// Undoes a pet mount: restores the character under Skin with zero local transform, clears the
    /// animator "ride" bool, recomputes speed and updates the pet and the account riding flag. Does
    /// nothing without a pet.
    /// </summary>
    public void EndRidePet()
    {
        if (m_petObject == null)
            return;

        m_trnfSkinCharacter.SetParent(m_trnfSkin);
        m_trnfSkinCharacter.localPosition = Vector3.zero;
        m_trnfSkinCharacter.localEulerAngles = Vector3.zero;
        m_ani.SetBool("ride", false);

        RefreshMoveSpeed();

        m_petObject.EndRiding();
        m_accountHero.UpdateRiding(false);
    }

    #endregion

    #region CreateEffect

    /// <summary>
    /// Plays a hero-specific effect from the "effect_" + character id bundle and turns particles to
    /// the hero's yaw. Returns null when the current view is not InGame or when effects or other
    /// users are turned off for a non-local hero; a missing asset is only logged and the play is
    /// still attempted.
    /// </summary>
    private Transform CreateEffect(string sEffectName, Vector3 position, string sSoundName = "", float lifeTime = 3f)
    {
        if (InGameController.Inst.ControlledView as InGame == null)
            return null;

        if (!m_bPlayer && PlayerPrefs.GetInt("NotLoadingEffectId") == 1 ||
            (!m_bPlayer && PlayerPrefs.GetInt("NotLoadingUserId") == 1))
            return null;

        if (!Config.instance.ContainsBundleAsset("effect_" + CharacterId, sEffectName))
        {
            print("Cannot Found Hero Effect :: effect_" + CharacterId + " :: " + sEffectName);
        }

        Transform trnfEffect = (InGameController.Inst.ControlledView as InGame).PlayHeroEffect(CharacterId, sEffectName, position, transform.rotation, lifeTime);

        if (trnfEffect != null)
        {
            // ParticleRotationY components get the hero's yaw so directional particles face the
            // way the hero faces.
            ParticleRotationY[] prys = trnfEffect.GetComponentsInChildren<ParticleRotationY>();

            for (int i = 0; i < prys.Length; i++)
            {
                prys[i].SetRotationY(transform.eulerAngles.y);
            }
        }

        // The sound name defaults to empty for casting and bullet effects, which the sound
        // controller receives as it is.
        if (!m_gameUI.LoadingCtrl.IsLoadingActiveSelf)
            SoundController.Instance.PlayPlayerSoundFalloff(sSoundName, position);

        return trnfEffect;
    }

    /// <summary>
    /// Generic fallback hit effect and sound used when a hero-specific hit asset is missing from
    /// the bundle.
    /// </summary>
    public Transform CreateDefaultHitEffect(Vector3 position)
    {
        if (!m_bPlayer && PlayerPrefs.GetInt("NotLoadingEffectId") == 1 ||
            (!m_bPlayer && PlayerPrefs.GetInt("NotLoadingUserId") == 1))
            return null;

        Transform trnfEffect = (InGameController.Inst.ControlledView as InGame).PlayCommonEffect("mflyff_SkillHitDefault", position, transform.rotation, 3f);

        if (!m_gameUI.LoadingCtrl.IsLoadingActiveSelf)
            SoundController.Instance.PlayPlayerSoundFalloff("sound_defaultHit", position);

        return trnfEffect;
    }

    /// <summary>
    /// Names are built from the weapon index and a 1-based two-digit motion: weapon 1, motion 0
    /// gives "effect_1_attack01_cast".
    /// </summary>
    public Transform CreateAttackCastingEffect(int nMotionIdx)
    {
        string sEffectName = string.Format("effect_{0}_attack{1:D2}_cast", WeaponIndex, nMotionIdx + 1);

        return CreateEffect(sEffectName, transform.position);
    }

    /// <summary>
    /// Falls back to the default hit when the bundle lacks "effect_&lt;weapon&gt;_attackHit"; the
    /// hit sound combines character and weapon, for example "sound_p_2_1_hit".
    /// </summary>
    public Transform CreateAttackHitEffect(Vector3 position)
    {
        string sEffectName = string.Format("effect_{0}_attackHit", m_nWeaponIdx);
        string sSoundName = string.Format("sound_p_{0}_{1}_hit", CharacterId, WeaponIndex);

        if (!Config.instance.ContainsBundleAsset("effect_" + CharacterId, sEffectName))
        {
            return CreateDefaultHitEffect(position);
        }
        return CreateEffect(sEffectName, position, sSoundName);
    }

    public Transform CreateAttackBulletEffect(int nMotionId)
    {
        string sEffectName = string.Format("effect_{0}_attack{1:D2}_bullet", WeaponIndex, nMotionId + 1);

        return CreateEffect(sEffectName, transform.position);
    }

    public Transform CreateAttackBulletHitEffect(int nMotionId, Vector3 position)
    {
        string sEffectName = string.Format("effect_{0}_attack{1:D2}_bulletHit", WeaponIndex, nMotionId + 1);
        string sSoundName = string.Format("sound_p_{0}_{1}_hit", CharacterId, WeaponIndex);

        if (!Config.instance.ContainsBundleAsset("effect_" + CharacterId, sEffectName))
        {
            return CreateDefaultHitEffect(position);
        }
        return CreateEffect(sEffectName, position, sSoundName);
    }

    /// <summary>
    /// sIdx is "&lt;skill&gt;_&lt;count&gt;": "3_2" gives the effect "effect_skill3_2_cast" and the
    /// sound "sound_p_&lt;char&gt;_skill03_02_cast". A string without an underscore or with
    /// non-numeric parts throws in the parsing above.
    /// </summary>
    public Transform CreateSkillCastingEffect(string sIdx)
    {
        int nSkillId = int.Parse(sIdx.Split('_')[0]);
        int nSkillCount = int.Parse(sIdx.Split('_')[1]);

        string sSoundName = string.Format("sound_p_{0}_skill{1}_{2}_cast", CharacterId, nSkillId.ToString("D2"), nSkillCount.ToString("D2"));

        return CreateEffect("effect_skill" + sIdx + "_cast", transform.position, sSoundName);
    }

    /// <summary>
    /// Effect names use a two-digit skill id: skill 4 gives "effect_skill04_hit".
    /// </summary>
    public Transform CreateSkillHitEffect(int nSkillId, Vector3 position)
    {
        string sEffectName = string.Format("effect_skill{0:D2}_hit", nSkillId);

        string sSoundName = string.Format("sound_p_{0}_skill{1:D2}_hit", CharacterId, nSkillId);

        if (!Config.instance.ContainsBundleAsset("effect_" + CharacterId, sEffectName))
        {
            return CreateDefaultHitEffect(position);
        }

        // A missing skill hit sound falls back to the character and weapon hit sound.
        if(!Config.instance.ContainsBundleAsset("sound_sfx", sSoundName))
        {
            sSoundName = string.Format("sound_p_{0}_{1}_hit", CharacterId, WeaponIndex);
        }

        return CreateEffect(sEffectName, position, sSoundName);
    }

    public Transform CreateSkillBulletEffect(string skillParameter)
    {
        return CreateEffect("effect_skill" + skillParameter + "_bullet", transform.position);
    }

    /// <summary>
    /// Unlike the casting sound, the ids here are not zero-padded: "3_2" gives
    /// "sound_p_&lt;char&gt;_skill3_2_hit".
    /// </summary>
    public Transform CreateSkillBulletHitEffect(string skillParameter, Vector3 position)
    {
        int nSkillId = int.Parse(skillParameter.Split('_')[0]);
        int nSkillCount = int.Parse(skillParameter.Split('_')[1]);

        string sEffectName = "effect_skill" + skillParameter + "_bulletHit";
        string sSoundName = string.Format("sound_p_{0}_skill{1}_{2}_hit", CharacterId, nSkillId, nSkillCount);

        if (!Config.instance.ContainsBundleAsset("effect_" + CharacterId, sEffectName))
        {
            return CreateDefaultHitEffect(position);
        }

        if (!Config.instance.ContainsBundleAsset("sound_sfx", sSoundName))
        {
            sSoundName = string.Format("sound_p_{0}_{1}_hit", CharacterId, WeaponIndex);
        }

        return CreateEffect(sEffectName, position, sSoundName);
    }

    /// <summary>
    /// Area effects are placed at the given position, usually the target point chosen by
    /// SkillEffectEvent.
    /// </summary>
    public Transform CreateSkillAreaEffect(string skillParameter, Vector3 position)
    {
        int nSkillId = int.Parse(skillParameter.Split('_')[0]);
        int nSkillCount = int.Parse(skillParameter.Split('_')[1]);

        string sSoundName = string.Format("sound_p_{0}_skill{1}_{2}_area", CharacterId, nSkillId.ToString("D2"), nSkillCount.ToString("D2"));

        return CreateEffect("effect_skill" + skillParameter + "_area", position, sSoundName);
    }

    #endregion

    /// <summary>
    /// Animation event handlers: each forwards to an effect builder or starts a projectile
    /// coroutine, so the timing of effects and hit delivery follows the clip's event frames.
    /// </summary>
    public void AttackEffectEvent(int nIdx)
    {
        CreateAttackCastingEffect(nIdx);
    }

    public void AttackProjectileEvent(int nSkillId)
    {
        StartCoroutine(AttackProjectileCoroutine(nSkillId));
    }

    public void SkillProjectileEvent(string sIdx)
    {
        StartCoroutine(SkillProjectileCoroutine(sIdx));
    }

    public void SkillCastingEffectEvent(string sIdx)
    {
        CreateSkillCastingEffect(sIdx);
    }

    /// <summary>
    /// Chooses where the area effect lands. The default is the skill's range straight ahead, then
    /// later checks override it: the local hero's current target, else a PvP user's Target, else
    /// the position stored by UpdateSkill when it is not zero.
    /// </summary>
    public void SkillEffectEvent(string sIdx)
    {
        if (!m_bPlayer && PlayerPrefs.GetInt("NotLoadingEffectId") == 1)
            return;

        Vector3 targetPosition = Vector3.zero;

        if (m_skillSummon != null)
        {
            targetPosition = transform.position + transform.forward * m_skillSummon.Range;
        }

        if (m_playerControl != null)
        {
            if (m_playerControl.Target != null)
            {
                targetPosition = m_playerControl.Target.transform.position;
            }
        }
        else if (this as CPvpUserObject != null)
        {
            targetPosition = (this as CPvpUserObject).Target.position;
        }
        else if (m_vcTargetPosition != Vector3.zero)
        {
            targetPosition = m_vcTargetPosition;
        }

        CreateSkillAreaEffect(sIdx, targetPosition);
    }

    /// <summary>
    /// Releases queued hit results when a skill's hit frame plays. For this skill, only the first
    /// body per monster instance and per hero is delivered and removed, and further bodies for the
    /// same target stay queued; then every queued body of any other skill is sent to the hide
    /// handlers and dropped.
    /// </summary>
    public void SkillEvent(int nSkillId)
    {
        List<SEBMonsterHitEventBody> receivedBody = new List<SEBMonsterHitEventBody>();
        List<SEBHeroHitEventBody> bodys = new List<SEBHeroHitEventBody>();

        // FindAll copies the matches, so removing from the queue inside the loops below does not
        // disturb the iteration.
        receivedBody = SkillReceivedBodyList.FindAll(a => a.hitResult.skillId == nSkillId);
        bodys = SkillReceivedPlayerBodyList.FindAll(a => a.hitResult.skillId == nSkillId);

        List <int> accountHeroIdList = new List<int>();
        for (int i = 0; i < SkillReceivedPlayerBodyList.Count; i++)
        {
            if (!accountHeroIdList.Contains(SkillReceivedPlayerBodyList[i].accountHeroId))
                accountHeroIdList.Add(SkillReceivedPlayerBodyList[i].accountHeroId);
        }

        List<long> monsterInstanceIdList = new List<long>();
        for (int i = 0; i < SkillReceivedBodyList.Count; i++)
        {
            if (!monsterInstanceIdList.Contains(SkillReceivedBodyList[i].monsterInstanceId))
                monsterInstanceIdList.Add(SkillReceivedBodyList[i].monsterInstanceId);
        }
        
        List<long> lnMonsterInstanceIdList = new List<long>();
        List<int> nAccountHeroIdList = new List<int>();
        // For example, bodies for monsters 5, 5 and 9 deliver the first 5 and the 9; the second 5
        // stays in SkillReceivedBodyList.
        for (int i = 0; i < receivedBody.Count; i++)
        {
            if (!lnMonsterInstanceIdList.Contains(receivedBody[i].monsterInstanceId))
            {
                lnMonsterInstanceIdList.Add(receivedBody[i].monsterInstanceId);

                HeroSkillHit(receivedBody[i]);
                SkillReceivedBodyList.Remove(receivedBody[i]);
            }
        }

        for (int i = 0; i < bodys.Count; i++)
        {
            if (!nAccountHeroIdList.Contains(bodys[i].accountHeroId))
            {
                nAccountHeroIdList.Add(bodys[i].accountHeroId);

                HeroHitByHero(bodys[i]);
                SkillReceivedPlayerBodyList.Remove(bodys[i]);
            }
        }
        
        // Leftover bodies of the current skill are kept; only other skills' bodies are flushed as
        // hidden.
        receivedBody = SkillReceivedBodyList.FindAll(a => a.hitResult.skillId != nSkillId);
        bodys = SkillReceivedPlayerBodyList.FindAll(a => a.hitResult.skillId != nSkillId);
        
        for (int i = 0; i < receivedBody.Count; i++)
        {
            HeroHideSkillHit(receivedBody[i]);
            SkillReceivedBodyList.Remove(receivedBody[i]);
        }

        for (int i = 0; i < bodys.Count; i++)
        {
            HeroHideHitByHero(bodys[i]);
            SkillReceivedPlayerBodyList.Remove(bodys[i]);
        }
    }

    /// <summary>
    /// Melee hit frame: delivers and clears whichever pending monster hit and hero hit are set;
    /// each is delivered at most once.
    /// </summary>
    public void AttackEvent(int nIdx)
    {
        if (AttackReceiveBody != null)
        {
            HeroAttackHit(AttackReceiveBody);
            AttackReceiveBody = null;
        }

        if (AttackReceiveHeroHitBody != null)
        {
            HeroHitByHero(AttackReceiveHeroHitBody);
            AttackReceiveHeroHitBody = null;
        }
    }

    /// <summary>
    /// Footstep sound for the local hero only, skipped while loading.
    /// </summary>
    public void RunSoundEvent()
    {
        if (m_bPlayer && !m_gameUI.LoadingCtrl.IsLoadingActiveSelf)
            SoundController.Instance.PlayPlayerSound("sound_p_run001");
    }

    /// <summary>
    /// The sound name uses character, weapon and a 1-based motion: character 2, weapon 1, index 0
    /// gives "sound_p_2_1_attack01_cast".
    /// </summary>
    public void AttackSoundEvent(int nIdx)
    {
        if (m_gameUI.LoadingCtrl.IsLoadingActiveSelf)
            return;

        SoundController.Instance.PlayPlayerSoundFalloff(string.Format("sound_p_{0}_{1}_attack{2:D2}_cast", CharacterId, WeaponIndex, nIdx + 1), transform.position);
    }

    public void SkillSoundEvent(int nSkillId)
    {
        if (m_gameUI.LoadingCtrl.IsLoadingActiveSelf)
            return;

        SoundController.Instance.PlayPlayerSoundFalloff(string.Format("sound_p_{0}_skill{1:D2}_cast", CharacterId, nSkillId), transform.position);
    }

    #region Event Coroutine

    /// <summary>
    /// Fires a basic-attack projectile and delivers the pending hit bodies once its travel time has
    /// passed, with a bullet hit effect at the impact point. The projectile visual is created only
    /// when effects are allowed for this hero, but delivery runs either way.
    /// </summary>
    public IEnumerator AttackProjectileCoroutine(int nIdx)
    {
        bool bLoadingEffect = false;
        // Always true for the local hero; for others both the effect and the other-user
        // PlayerPrefs flags must be off.
        bLoadingEffect = (PlayerPrefs.GetInt("NotLoadingEffectId") == 1 ? false : true) || m_bPlayer;
        bLoadingEffect &= (PlayerPrefs.GetInt("NotLoadingUserId") == 1 ? false : true) || m_bPlayer;

        Transform trnfEff = null;
        CProjectileEffect projectile = null;

        if (bLoadingEffect)
        {
            trnfEff = CreateAttackBulletEffect(nIdx);
            // When the bullet effect cannot be made, the pending monster hit is delivered at once
            // so it is not lost.
            if (trnfEff == null)
            {
                HeroAttackHit(AttackReceiveBody);
                yield break;
            }
            projectile = trnfEff.GetComponent<CProjectileEffect>();
        }
        // Character ids start at 1, so character 2 reads index 1 of the default character list.
        float targetDistance = Config.instance.DefaultCharacterList[CharacterId - 1].AttackRange;

        RaycastHit hit = GetProjectileHit(targetDistance);

        if (hit.collider != null)
        {
            // The projectile aims one unit below the ray hit, since the ray started one unit above
            // the hero.
            Vector3 hitPoint = hit.point + Vector3.down;
            // Travel time is distance over the fixed speed: 12 units at speed 24 wait 0.5 seconds
            // before the hit is delivered.
            float time = Vector3.Distance(transform.position, hitPoint) / CProjectileEffect.FixedSpeed;
            if (bLoadingEffect)
            {
                projectile.Init(hitPoint, time);
            }

            yield return new WaitForSeconds(time);

            if (AttackReceiveBody != null)
            {
                HeroAttackHit(AttackReceiveBody);
                AttackReceiveBody = null;

                if (bLoadingEffect)
                    CreateAttackBulletHitEffect(nIdx, hit.point);
            }

            if (AttackReceiveHeroHitBody != null)
            {
                HeroHitByHero(AttackReceiveHeroHitBody);
                AttackReceiveHeroHitBody = null;

                if (bLoadingEffect)
                    CreateAttackBulletHitEffect(nIdx, hit.point);
            }
        }
        else
        {
            // No collider was hit: the local hero flies toward its target, otherwise the
            // projectile goes the full attack range ahead, and Init receives Vector3.zero in that
            // case.
            float time = 0f;
            Vector3 targetPosition = new Vector3();

            if (m_bPlayer && playerControl.Target != null)
            {
                targetPosition = playerControl.Target.transform.position;
                time = Vector3.Distance(transform.position, targetPosition) / CProjectileEffect.FixedSpeed;

                if (bLoadingEffect)
                {
                    projectile.Init(playerControl.Target.transform.position, time);
                }
            }
            else
            {
                targetPosition = transform.position + transform.forward * targetDistance;
                time = targetDistance / CProjectileEffect.FixedSpeed;

                if (bLoadingEffect)
                {
                    projectile.Init(Vector3.zero, time);
                }
            }

            yield return new WaitForSeconds(time);

            if (AttackReceiveBody != null)
            {
                HeroAttackHit(AttackReceiveBody);
                AttackReceiveBody = null;

                if (bLoadingEffect)
                    CreateAttackBulletHitEffect(nIdx, targetPosition);
            }

            if (AttackReceiveHeroHitBody != null)
            {
                HeroHitByHero(AttackReceiveHeroHitBody);
                AttackReceiveHeroHitBody = null;

                if (bLoadingEffect)
                    CreateAttackBulletHitEffect(nIdx, targetPosition);
            }
        }
    }

    /// <summary>
    /// Fires a skill projectile and drains the skill hit queue in the same way as SkillEvent.
    /// Delivery here happens right after Init without waiting for the travel time, and nothing is
    /// delivered when the bullet effect is not created, for example when effects are turned off for
    /// another user.
    /// </summary>
    public IEnumerator SkillProjectileCoroutine(string skillParameter)
    {
        bool bLoadingEffect = false;

        int nSkillId = int.Parse(skillParameter.Split('_')[0]);

        bLoadingEffect = (PlayerPrefs.GetInt("NotLoadingEffectId") == 1 ? false : true) || m_bPlayer;
        bLoadingEffect &= (PlayerPrefs.GetInt("NotLoadingUserId") == 1 ? false : true) || m_bPlayer;

        // Counts down the expected projectile events for this skill, stopping at zero.
        if (SkillCount > 0)
            SkillCount--;

        Transform trnfEff = null;
        CProjectileEffect projectile = null;

        if (bLoadingEffect)
        {
            trnfEff = CreateSkillBulletEffect(skillParameter);
            if (trnfEff == null)
                yield break;

            Debug.Log("Bullet Name : " + trnfEff.transform.name);
            projectile = trnfEff.GetComponent<CProjectileEffect>();
        }

        // Leaves queued bodies untouched, so they stay for a later SkillEvent or projectile.
        if (trnfEff == null || projectile == null)
            yield break;

        HeroSkill skill = null;

        skill = Config.instance.HeroSkillList.Find(a => a.HeroSkillId == nSkillId);

        if (skill == null)
            yield break;

        List<int> hpbodys = new List<int>();
        for (int i = 0; i < SkillReceivedPlayerBodyList.Count; i++)
        {
            if (!hpbodys.Contains(SkillReceivedPlayerBodyList[i].accountHeroId))
                hpbodys.Add(SkillReceivedPlayerBodyList[i].accountHeroId);
        }

        List<long> monsters = new List<long>();
        for (int i = 0; i < SkillReceivedBodyList.Count; i++)
        {
            if (!monsters.Contains(SkillReceivedBodyList[i].monsterInstanceId))
                monsters.Add(SkillReceivedBodyList[i].monsterInstanceId);
        }

        // ProjectileRange from the skill template sets the ray length, and the time is derived
        // from the hit distance below.
        RaycastHit hit = GetProjectileHit(skill.ProjectileRange);

        if (hit.collider != null)
        {
            Vector3 hitPoint = hit.point + Vector3.down;
            float time = Vector3.Distance(transform.position, hitPoint) / CProjectileEffect.FixedSpeed;
            if (bLoadingEffect)
            {
                projectile.Init(hitPoint, time);
            }
            // Same first-body-per-target delivery as SkillEvent for this skill's bodies.
            List<SEBMonsterHitEventBody> receivedBody = new List<SEBMonsterHitEventBody>();
            List<SEBHeroHitEventBody> bodys = new List<SEBHeroHitEventBody>();

            receivedBody = SkillReceivedBodyList.FindAll(a => a.hitResult.skillId == skill.HeroSkillId);
            bodys = SkillReceivedPlayerBodyList.FindAll(a => a.hitResult.skillId == skill.HeroSkillId);

            List<long> lnMonsterInstanceIdList = new List<long>();
            List<int> nAccountHeroIdList = new List<int>();
            for (int i = 0; i < receivedBody.Count; i++)
            {
                if (!lnMonsterInstanceIdList.Contains(receivedBody[i].monsterInstanceId))
                {
                    lnMonsterInstanceIdList.Add(receivedBody[i].monsterInstanceId);

                    HeroSkillHit(receivedBody[i]);
                    SkillReceivedBodyList.Remove(receivedBody[i]);
                }
            }

            for (int i = 0; i < bodys.Count; i++)
            {
                if (!nAccountHeroIdList.Contains(bodys[i].accountHeroId))
                {
                    nAccountHeroIdList.Add(bodys[i].accountHeroId);

                    HeroHitByHero(bodys[i]);
                    SkillReceivedPlayerBodyList.Remove(bodys[i]);
                }
            }

            // Other skills' leftover bodies are flushed through the hide handlers.
            receivedBody = SkillReceivedBodyList.FindAll(a => a.hitResult.skillId != nSkillId);
            bodys = SkillReceivedPlayerBodyList.FindAll(a => a.hitResult.skillId != nSkillId);

            for (int i = 0; i < receivedBody.Count; i++)
            {
                HeroHideSkillHit(receivedBody[i]);
                SkillReceivedBodyList.Remove(receivedBody[i]);
            }

            for (int i = 0; i < bodys.Count; i++)
            {
                HeroHideHitByHero(bodys[i]);
                SkillReceivedPlayerBodyList.Remove(bodys[i]);
            }

            // The impact effect is placed at the lowered hit point.
            if (bLoadingEffect)
                CreateSkillBulletHitEffect(skillParameter, hitPoint);
        }
        else
        {
            float time = 0f;
            Vector3 targetPosition = new Vector3();

            // The local hero's projectile heads for its target with time set by distance;
            // otherwise it uses the full projectile range.
            if (m_bPlayer && playerControl.Target != null)
            {
                targetPosition = playerControl.Target.transform.position;
                time = Vector3.Distance(transform.position, targetPosition) / CProjectileEffect.FixedSpeed;

                if (bLoadingEffect)
                {
                    projectile.Init(playerControl.Target.transform.position, time);
                }
            }
            else
            {
                targetPosition = transform.forward * skill.ProjectileRange;
                // With range 15 and fixed speed 30 the flight time is 0.5 seconds.
                time = skill.ProjectileRange / CProjectileEffect.FixedSpeed;
                Debug.Log("skill.ProjectileRange : " + skill.ProjectileRange);

                if (bLoadingEffect)
                {
                    projectile.Init(Vector3.zero, time);
                }
            }

            List<SEBMonsterHitEventBody> receivedBody = new List<SEBMonsterHitEventBody>();
            List<SEBHeroHitEventBody> bodys = new List<SEBHeroHitEventBody>();

            receivedBody = SkillReceivedBodyList.FindAll(a => a.hitResult.skillId == skill.HeroSkillId);
            bodys = SkillReceivedPlayerBodyList.FindAll(a => a.hitResult.skillId == skill.HeroSkillId);

            List<long> lnMonsterInstanceIdList = new List<long>();
            List<int> nAccountHeroIdList = new List<int>();
            for (int i = 0; i < receivedBody.Count; i++)
            {
                if (!lnMonsterInstanceIdList.Contains(receivedBody[i].monsterInstanceId))
                {
                    lnMonsterInstanceIdList.Add(receivedBody[i].monsterInstanceId);

                    HeroSkillHit(receivedBody[i]);
                    SkillReceivedBodyList.Remove(receivedBody[i]);
                }
            }

            for (int i = 0; i < bodys.Count; i++)
            {
                if (!nAccountHeroIdList.Contains(bodys[i].accountHeroId))
                {
                    nAccountHeroIdList.Add(bodys[i].accountHeroId);

                    HeroHitByHero(bodys[i]);
                    SkillReceivedPlayerBodyList.Remove(bodys[i]);
                }
            }

            receivedBody = SkillReceivedBodyList.FindAll(a => a.hitResult.skillId != nSkillId);
            bodys = SkillReceivedPlayerBodyList.FindAll(a => a.hitResult.skillId != nSkillId);

            for (int i = 0; i < receivedBody.Count; i++)
            {
                HeroHideSkillHit(receivedBody[i]);
                SkillReceivedBodyList.Remove(receivedBody[i]);
            }

            for (int i = 0; i < bodys.Count; i++)
            {
                HeroHideHitByHero(bodys[i]);
                SkillReceivedPlayerBodyList.Remove(bodys[i]);
            }
        }

        yield return null;
    }

    #endregion

    #region Hit Animation

    /// <summary>
    /// Thin wrappers that pass a hit body to the matching InGameController handler; the "Hide"
    /// variants are used for bodies flushed without playing their skill.
    /// </summary>
    private void HeroSkillHit(SEBMonsterHitEventBody body)
    {
        InGameController.Inst.HandleMonsterSkillHitResult(body);
    }

    private void HeroHideSkillHit(SEBMonsterHitEventBody body)
    {
        InGameController.Inst.HandleHideMonsterSkillHitResult(body);
    }

    private void HeroHitByHero(SEBHeroHitEventBody body)
    {
        InGameController.Inst.HandlePlayerHitResult(body);
    }

    private void HeroHideHitByHero(SEBHeroHitEventBody body)
    {
        InGameController.Inst.HandleHidePlayerHitResult(body);
    }

    private void HeroAttackHit(SEBMonsterHitEventBody body)
    {
        InGameController.Inst.HandleMonsterHitResult(body);
    }

    /// <summary>
    /// Pushes the last HP value recorded from outside onto the HP bar when it differs.
    /// </summary>
    public void SyncHP()
    {
        if (m_nLastHP != 0 && m_accountHero.HpBar != m_nLastHP)
        {
            m_accountHero.HpBar = m_nLastHP;
        }
    }

    #endregion

    /// <summary>
    /// Revives a dead hero, does nothing while alive, and decides its tag, which checks elsewhere
    /// in the code compare against "Mob" and "Player". The checks run in order and later ones
    /// overwrite earlier ones: mine with PK on sets "Mob" even for the local hero, and a Region
    /// continent without PK sets "Player".
    /// </summary>
    public void ReviveHero(int nHp)
    {
            m_gameUI.ReActiveRevivalDeadPopupButton();
            print(Id + " :: ReviveHero :: " + m_bDead);
        if (m_bDead)
        {
            // In these three battle locations every other hero becomes "Mob".
            if ((Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Arena ||
                 Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.TeamBattleField ||
                 Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.GuildBattleField) && (!m_bPlayer))
            {
                tag = "Mob";
            }
            else if ((Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Region ||
                (Config.instance.ActualTraining.PkEnabled && Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.ActualTraining) ||
                (Config.instance.TradeShip.PkEnabled && Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.TradeShip) ||
                (Config.instance.GouthanMine.PkEnabled && Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.GouthanMine)) && (!m_bPlayer))
            {
                // Other heroes start as "Mob" in PK-enabled field locations, and the PvP mode
                // saved in PlayerPrefs can turn them back into "Player".
                tag = "Mob";
                //Region PK 모드 설정
                int nFieldPvpModeId = PlayerPrefs.GetInt("FieldPvpModeId", 0);
                switch (nFieldPvpModeId)
                {
                    // Mode 0 keeps every other hero as "Player".
                    case 0:
                        tag = "Player";
                        break;
                    case 2:
                        // List<int>.Find returns 0 when nothing matches, so a hero missing from
                        // the enemy list becomes "Player" and listed enemies stay "Mob".
                        if (Config.instance.SelectedPlayCharacter.EnemyIdList.Find(a => a == m_accountHero.AccountHeroId) == 0)
                            tag = "Player";
                        break;
                    case 3:
                        // Mode 3 makes party members and guild members "Player"; the party and the
                        // guild are checked one after the other.
                        if (Config.instance.SelectedPlayCharacter.MyParty != null)
                        {
                            if (Config.instance.SelectedPlayCharacter.MyParty.InstanceId != 0 ||
                                Config.instance.SelectedPlayCharacter.MyParty.InstanceId != -1)
                            {
                                if (Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList.Find(a => a.AccountHeroId == m_accountHero.AccountHeroId) != null)
                                {
                                    tag = "Player";
                                }
                            }
                        }

                        if (Config.instance.SelectedPlayCharacter.Guild != null)
                        {
                            if (Config.instance.SelectedPlayCharacter.Guild.GuildMemberList.Find(a => a.AccountHeroId == m_accountHero.AccountHeroId) != null)
                            {
                                tag = "Player";
                            }
                        }
                        break;
                    case 4:
                        // Mode 4 turns heroes with a chaotic step id under 3 into "Player".
                        if (m_accountHero.ChaoticStep.ChaoticStepId < 3)
                            tag = "Player";
                        break;
                }
            }
            else
            {
                tag = "Player";
            }

            // Clears the animator's dead pose and the flag before the speed refresh and the
            // collector are re-enabled.
            m_ani.SetBool("dead", false);
            m_bDead = false;

            RefreshMoveSpeed();
            if (InGameController.Inst.Location == PlayerLocation.GouthanMine)
            {
                if (Config.instance.GouthanMine.PkEnabled)
                {
                    tag = "Mob";
                }

                // Revival in the mine wakes the collector and hides weapon and shield again.
                AwakeCollect();
            }

            if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Region)
            {
                Continent continent = Config.instance.ContinentList.Find(a => a.ContinentId == Config.instance.SelectedPlayCharacter.ContinentId);
                if (continent != null)
                {
                    if (!continent.PkEnabled)
                        tag = "Player";
                }
            }

            // The local hero revives through PlayerControl and refreshes the UI HP; other heroes
            // update HP and bar directly.
            if (m_bPlayer)
            {
                m_playerControl.HeroRevive(nHp);
                m_gameUI.SetHP();
            }
            else
            {
                m_accountHero.UpdateHeroHP(nHp);
                m_accountHero.HpBar = nHp;
            }
        }
    }

    /// <summary>
    /// Attaches (bFlying true) or removes the flight mount and swaps the animator controller to
    /// match. The tier is read from the selected play character's config, and with tier 0 it
    /// returns false before touching the animator "ride" bool.
    /// </summary>
    bool SetMount(bool bFlying)
    {
        // An existing mount is killed before a new one is made; the reference is replaced when the
        // new prefab loads.
        if (m_vehicleObject != null && bFlying)
        {
            m_vehicleObject.Kill();
        }

        int mountTierId = Config.instance.SelectedPlayCharacter.MountTierId;

        if (mountTierId == 0)
            return false;
        else
        {
            if (bFlying)
            {               
                if (m_ani == null)
                    m_ani = GetComponent<Animator>();

                // Tier numbers are zero-padded: tier 3 loads "Mount/Mount_Tier03" and the override
                // controller "HeroController_Mount_0003" for this character.
                GameObject mountResource = Resources.Load<GameObject>("Mount/Mount_Tier" + mountTierId.ToString("00"));

                if (mountResource != null)
                {
                    Transform mount = Instantiate(mountResource).transform;
                    mount.SetParent(m_trnfSkin);
                    mount.localPosition = Vector3.zero;
                    mount.localEulerAngles = Vector3.zero;
                    m_vehicleObject = mount.GetComponent<CVehicleObject>();
                    m_vehicleObject.SetOwner(this);
                    m_vehicleObject.StartRiding();
                    m_trnfSkinCharacter.SetParent(m_vehicleObject.RidePositionTransform);
                    m_trnfSkinCharacter.localPosition = Vector3.zero;

                    // The default controller stays in place when no override exists for this tier.
                    AnimatorOverrideController aoc = Resources.Load<AnimatorOverrideController>("Animation/" + CharacterId + "/HeroController_Mount_" + mountTierId.ToString("0000"));                

                    if (aoc != null)
                    {
                        this.m_ani.runtimeAnimatorController = aoc;
                    }
                }
            }
            else
            {
                if (m_vehicleObject != null)
                {
                    m_trnfSkinCharacter.SetParent(m_trnfSkin);
                    m_trnfSkinCharacter.localPosition = Vector3.zero;
                    m_trnfSkinCharacter.localEulerAngles = Vector3.zero;

                    m_switchEquipment.SetVisibleWeapon(true);
                    m_switchEquipment.SetVisibleShield(true);

                    m_vehicleObject.Kill();
                    m_vehicleObject = null;
                }

                // Landing always loads the character's default controller even without a mount,
                // replacing a collector or mount override.
                this.m_ani.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Animation/" + CharacterId + "/HeroController_Default");
            }

          

            m_ani.SetBool("ride", bFlying);

            return true;
        }
    }

    /// <summary>
    /// Applies flight state without animation or server notice: the local hero reads the config
    /// flag, others their account flag.
    /// </summary>
    public void UpdateFlying()
    {
        if (m_bPlayer)
        {
            UpdateFlying(Config.instance.SelectedPlayCharacter.IsFlying, false);
        }
        else
        {
            UpdateFlying(m_accountHero.IsFlying, false);
        }
    }

    /// <summary>
    /// Moves the hero to max height when flying or to the ground height below it when landing.
    /// bAnimated runs FlyingSequence, which later reports completion to the server if bSend; the
    /// instant path does everything in one call and sends nothing.
    /// </summary>
    public void UpdateFlying(bool bFlying, bool bAnimated, bool bSend = true)
    {
        Vector3 targetVector = new Vector3();

        if (bFlying)
        {
            targetVector = new Vector3(transform.position.x, InGameController.Inst.MaxHeight, transform.position.z);
        }
        else
        {
            targetVector = new Vector3(transform.position.x, InGameController.Inst.GetMapHeight(transform.position), transform.position.z);
        }

        if (bAnimated)
        {
            StartCoroutine(FlyingSequence(bFlying, targetVector, bSend));
        }
        else
        {
            // The instant path fires the start and end events back to back, so
            // IsInFlyingLiftSequence is true only for the duration of this call.
            SetMount(bFlying);
            m_switchEquipment.SetBroom(bFlying, -1);

            if (OnStartFlyingLiftSequence != null)
            {
                OnStartFlyingLiftSequence(bFlying);
            }

            // The agent is disabled while the transform jumps vertically and enabled again
            // afterwards, as in SetPositionByForce.
            m_nav.enabled = false;
            transform.position = targetVector;
            transform.Find("Shadow").gameObject.SetActive(!bFlying);
            m_nav.enabled = true;

            if (m_bPlayer)
            {
                CameraControl cameraControl = (InGameController.Inst.ControlledView as InGame).cameraControl;
                // The local hero's camera is raised 10 units while flying and reset when landed.
                cameraControl.PositionOffset = bFlying ? CameraControl.PositionOffsetOrigin + Vector3.up * 10f : CameraControl.PositionOffsetOrigin;
            }

            if (OnEndFlyingLiftSequence != null)
            {
                OnEndFlyingLiftSequence(bFlying);
            }
        }
    }

    /// <summary>
    /// Animated take-off or landing: the mount and shadow change before rising or after touching
    /// down, the hero eases between heights, and the local camera offset follows the same curve.
    /// The nav agent stays disabled throughout and EndFlyingLiftSequence closes the sequence.
    /// </summary>
    private IEnumerator FlyingSequence(bool bFlying, Vector3 moveTo, bool bSend)
    {
        if (OnStartFlyingLiftSequence != null)
        {
            OnStartFlyingLiftSequence(bFlying);
        }

        float maxHeight = InGameController.Inst.MaxHeight;

        m_nav.enabled = false;

        if (bFlying)
        {
            transform.Find("Shadow").gameObject.SetActive(false);
            SetMount(bFlying);
            m_switchEquipment.SetBroom(bFlying, -1);
        }

        Vector3 moveFrom = transform.position;
        // The start height is forced to ground or max height rather than the current y, so the
        // lift always covers the full span.
        moveFrom.y = bFlying ? InGameController.Inst.GetMapHeight(transform.position) : maxHeight;

        float distance = Vector3.Distance(moveFrom, moveTo);
        // Duration grows with distance: a 25 unit lift takes 0.04 * 25 = 1 second.
        float duration = 0.04f * distance;

        float targetRotationX = 0f;
        float rotationX = 0f;
        float rotationY = 0f;
        float rotationZ = 0f;

        Vector3 flyingCameraOffset = new Vector3();

        CameraControl cameraControl = null;

        if (m_bPlayer)
        {
            cameraControl = (InGameController.Inst.ControlledView as InGame).cameraControl;
            flyingCameraOffset = CameraControl.PositionOffsetOrigin + Vector3.up * 10f;
        }

        float t = 0f;
        // t is advanced after the yield, so the first frame starts exactly at moveFrom, and the
        // final position is set once more after the loop.
        while (t < duration)
        {
            transform.position = Vector3.Lerp(moveFrom, moveTo, TweenFunctions.EaseQuadInOut(0f, 1f, t, duration));

            if (t < duration * 2.5f)
            {
                rotationX = Mathf.Lerp(0f, bFlying ? -targetRotationX : targetRotationX, TweenFunctions.EaseQuadOut(0f, 1f, t, duration) * 4f);
            }

            if (t > duration * 0.6f)
            {
                rotationX = Mathf.Lerp(bFlying ? -targetRotationX : targetRotationX, 0f, (TweenFunctions.EaseQuadIn(0f, 1f, t, duration) - 0.6f) * 2.5f);
            }

            transform.eulerAngles = new Vector3(rotationX, rotationY, rotationZ);

            if (cameraControl != null)
                cameraControl.PositionOffset = Vector3.Lerp(bFlying ? CameraControl.PositionOffsetOrigin : flyingCameraOffset, bFlying ? flyingCameraOffset : CameraControl.PositionOffsetOrigin, TweenFunctions.EaseQuadInOut(0f, 1f, t, duration));

            yield return null;
            t += Time.deltaTime;
        }

        // Snaps to the exact target and clears any tilt, since the last eased frame may stop
        // short.
        transform.position = moveTo;
        transform.eulerAngles = Vector3.zero;

        // Landing removes the mount and broom only after touching down, so the hero stays on the
        // mount during the descent.
        if (!bFlying)
        {
            transform.Find("Shadow").gameObject.SetActive(true);
            SetMount(bFlying);
            m_switchEquipment.SetBroom(bFlying, -1);
        }

        m_nav.enabled = true;
        EndFlyingLiftSequence(bFlying, bSend);
    }

    /// <summary>
    /// Closes a flight change: only the local hero with bSend reports take-off or landing complete
    /// to the server, then OnEndFlyingLiftSequence fires, which clears IsInFlyingLiftSequence.
    /// </summary>
    public void EndFlyingLiftSequence(bool bFlying, bool bSend = true)
    {
        if (m_bPlayer && bSend)
        {
            if (bFlying)
            {
                InGameController.Inst.SendCompleteTakeOff();
            }
            else
            {
                InGameController.Inst.SendCompleteLanding();
            }
        }

        if (OnEndFlyingLiftSequence != null)
        {
            OnEndFlyingLiftSequence(bFlying);
        }
    }

    /// <summary>
    /// Swaps to the collector override controller for this character id, for example
    /// "Animation/2/HeroController_Collector".
    /// </summary>
    public void SetCollectAnimator()
    {
        if (m_ani == null)
            m_ani = GetComponent<Animator>();

        m_ani.runtimeAnimatorController = (AnimatorOverrideController)Resources.Load<AnimatorOverrideController>("Animation/" + CharacterId + "/HeroController_Collector");
    }

    /// <summary>
    /// Puts the collector to sleep and shows the weapon enchant glow again; does nothing without a
    /// collector.
    /// </summary>
    public void SleepCollect()
    {
        if (m_collectObject == null)
            return;

        m_switchEquipment.SetActiveWeaponEnchantEffect(true);
        m_collectObject.SleepCollector();
    }

    /// <summary>
    /// Expects the collector created in the mine setup of SetPlayer or InitUser to exist.
    /// </summary>
    public void AwakeCollect()
    {
        m_collectObject.AwakeCollector();
        m_switchEquipment.SetVisibleWeapon(false);
        m_switchEquipment.SetVisibleShield(false);
        m_switchEquipment.SetActiveWeaponEnchantEffect(false);
    }

    /// <summary>
    /// Passes the target straight to the NavMeshAgent and returns whether it accepted the
    /// destination.
    /// </summary>
    public override bool SetDestination(Vector3 position)
    {
        return this.m_nav.SetDestination(position);
    }

    /// <summary>
    /// Clears the listed attack and skill triggers so none queued before crowd control fires once
    /// it ends.
    /// </summary>
    public void AniResetTrigger()
    {
        m_ani.ResetTrigger("attack1");
        m_ani.ResetTrigger("attack2");
        m_ani.ResetTrigger("attack3");
        m_ani.ResetTrigger("attack4");
        m_ani.ResetTrigger("skill1");
        m_ani.ResetTrigger("skill2");
        m_ani.ResetTrigger("skill3");
        m_ani.ResetTrigger("skill4");
    }
}
