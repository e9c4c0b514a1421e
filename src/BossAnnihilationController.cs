/*
 * Drives the client side of a boss annihilation map. The constructor registers command and event
 * handlers, resets the selected character's dungeon state and sends the enter command. The enter
 * response then fills the participant list, the damage ranking and the boss's hp, max hp and id.
 * Start, clear, fail, damage, summon and exit events arrive through the handler classes and update
 * the view's gameUI and the shared Config.instance data. The static Inst points to the last
 * controller built, and the exit handler reaches the controller through it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using ClientCommon.CommandBody;

using LitJson;
using ClientCommon;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;

/// <summary>
/// 보스 섬멸전 컨트롤러
/// </summary>
public class BossAnnihilationController : InGameController
{
    private BossAnnihilationView _view;
    private static BossAnnihilationController _instance;
    private BossAnnihilation m_bossAnnihilation;

    /// <summary>
    /// Boss hp, taken from the enter response or the start event; BossHp reads and writes it
    /// directly.
    /// </summary>
    private float m_fCurrentBossHp = 0;

    /// <summary>
    /// Maps accountHeroId to hero name for each damage entry in the enter response. The dictionary
    /// is never cleared here, so a repeated id, including from a second enter response, makes Add
    /// throw.
    /// </summary>
    public Dictionary<int, string> AttackerDic = new Dictionary<int, string>();

    /// <summary>
    /// _instance is set and every handler is registered before SendBossAnnihilationEnter at the
    /// end, so Inst and the handlers are in place when the response and the first events are
    /// dispatched.
    /// </summary>
    public BossAnnihilationController(View controlledView, byte subOperationCode = 1) : base(controlledView, subOperationCode)
    {
        _view = (BossAnnihilationView)controlledView;
        _location = PlayerLocation.BossAnnihilation;
        _instance = this;

        OperationHandlers.Add(ClientCommandName.SetMonsterOwnership, new SetMonsterOwnershipHandler(this));
        OperationHandlers.Add(ClientCommandName.ExitBossAnnihilation, new BossAnnihilationExitHandler(this));                 // 보스 섬멸전 맵 나가기
        OperationHandlers.Add(ClientCommandName.EnterBossAnnihilation, new BossAnnihilationEnterHandler(this));              // 보스 섬멸전 맵 진입

        EventSubCodeHandlers.Add(SEBTypeCode.BossAnnihilationStart, new BossAnnihilationStartEventHandler(this));           // 보스 섬멸전 시작 이벤트
        EventSubCodeHandlers.Add(SEBTypeCode.BossAnnihilationClear, new BossAnnihilationClearEventHandler(this));           // 보스 섬멸전 종료 이벤트
        EventSubCodeHandlers.Add(SEBTypeCode.BossAnnihilationFail, new BossAnnihilationFailEventHandler(this));             // 보스 섬멸전 실패 이벤트
        EventSubCodeHandlers.Add(SEBTypeCode.BossAnnihilationExit, new BossAnnihilationExitEventHandler(this));             // 보스 섬멸전 오브젝트 제거 이벤트
        EventSubCodeHandlers.Add(SEBTypeCode.BossAnnihilationDamageChange, new BossAnnihilationDamageChangeEventHandler(this));          // 보스 섬멸전 데미지 갱신 이벤트
        EventSubCodeHandlers.Add(SEBTypeCode.BossAnnihilationSummoned, new BossAnnihilationSummonedEventHandler(this));     // 보스 섬멸전 고래몬스터 소환

        // 보스 섬멸전 캐릭터 초기 세팅값
        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.BossAnnihilation;
        // Dungeon id 1 and difficulty 0 are fixed values for this map. Auto quest is switched off
        // and AutomoveContinentId is set to -1 while on the map; HandleBossAnnihilationExit can
        // turn AutoQuest back on.
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = 0;
        Config.instance.SelectedPlayCharacter.AutoQuest = false;
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;
        _view.FollowBackCamera(false);

        m_bossAnnihilation = Config.instance.BossAnnihilation;

        SendBossAnnihilationEnter();
    }

    /// <summary>
    /// Set in the constructor, so it refers to the most recently built controller unless something
    /// reassigns it through the setter.
    /// </summary>
    public static BossAnnihilationController Inst
    {
        get { return _instance; }
        set { _instance = value; }
    }

    public float BossHp
    {
        get { return m_fCurrentBossHp; }
        set { m_fCurrentBossHp = value; }
    }

    /// <summary>
    /// BossMaxHp and BossMonsterId are written from the first non-wave monster of the enter
    /// response, or from the start event's monster.
    /// </summary>
    public float BossMaxHp { get; private set; }

    public long BossMonsterId { get; private set; }

    #region SendCommand

    // 보스 섬멸전 Enter
    public void SendBossAnnihilationEnter()
    {
        DateTime serverTime = Config.instance.GameConfig.ServerTime;
        serverTime.AddSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
        
        DateTime today = serverTime.Date;


        // The enter body is sent with no fields set; the response goes to
        // BossAnnihilationEnterHandler, which the constructor registered for
        // EnterBossAnnihilation.
        BossAnnihilationEnterCommandBody body = new BossAnnihilationEnterCommandBody();

        SendGenericCommand(body, ClientCommandName.EnterBossAnnihilation, true, false);
    }

    // 보스 섬멸전 Exit
    public void SendBossAnnihilationExit()
    {
        BossAnnihilationExitCommandBody body = new BossAnnihilationExitCommandBody();

        // Auto play on the local player stops before the exit command goes out. FindPlayer must
        // return an object that carries a PlayerControl.
        FindPlayer().GetComponent<PlayerControl>().StopAuto(false);

        SendGenericCommand(body, ClientCommandName.ExitBossAnnihilation, true, false);
    }

    #endregion

    #region Receive BossAnnihilation Enter

    /// <summary>
    /// Receive Boss Annihilation Enter Response
    /// </summary>
    /// <param name="body"></param>
    public void ReceiveBossAnnihilationEnter(BossAnnihilationEnterResponseBody body)
    {
        // Both UI lists are cleared first, so a repeated enter does not keep entries from an
        // earlier run.
        _view.gameUI.ClearBossAnnihilationUserDic();
        _view.gameUI.ClearBossAnnihilationRankingList();

        Config.instance.SelectedPlayCharacter.MyAccountHero.Update(body.myAccountHero);
        // The base version is called explicitly, because this class overrides ReceiveEnterPlayer
        // with an empty body.
        base.ReceiveEnterPlayer(body.myAccountHero, body.accountHeroes, body.monsters);

        // The boss is the first monster whose instanceType is not WAVE_MONSTER. For monsters
        // [wave, wave, boss], the loop stops at index 2. If every monster is a wave monster, the
        // boss fields keep their earlier values.
        for (int i = 0; i < body.monsters.Length; i++)
        {
            if (body.monsters[i].instanceType != (int)PacketData.MonsterInstanceType.WAVE_MONSTER)
            {
                m_fCurrentBossHp = body.monsters[i].hp;
                BossMaxHp = body.monsters[i].maxHP;
                BossMonsterId = body.monsters[i].instanceId;
                break;
            }
        }

        // The local hero is added first and skipped in the loop below, so it appears only once
        // even when accountHeroes also lists it.
        _view.gameUI.AddBossAnnihilationUserDic(body.myAccountHero.accountHeroId);

        for (int i = 0; i < body.accountHeroes.Length; i++)
        {
            if (body.accountHeroes[i].accountHeroId != body.myAccountHero.accountHeroId)
            {
                _view.gameUI.AddBossAnnihilationUserDic(body.accountHeroes[i].accountHeroId);
            }
        }

        // Each damage entry records the attacker's name and seeds its damage and updateTime in the
        // participant list; the ranking is redrawn below after all entries are in.
        for (int i = 0; i < body.monsterDamages.Length; i++)
        {
            Debug.Log(body.monsterDamages[i].accountHeroId + " :: " + body.monsterDamages[i].name);
            AttackerDic.Add(body.monsterDamages[i].accountHeroId, body.monsterDamages[i].name);
            _view.gameUI.UpdateBossAnnihilationUserDic(body.monsterDamages[i].accountHeroId, body.monsterDamages[i].damage, body.monsterDamages[i].updateTime);
        }

        // 100만 칼 표시
        Config.instance.SelectedPlayCharacter.Fp = body.myAccountHero.fp;
        _view.gameUI.SetFP();

        // Initialize switches the UI to the dungeon layout only after player, boss and damage data
        // have been applied.
        _view.Initialize();

        if (body.monsters != null)
        {
            _view.gameUI.UpdateBossAnnihilationRanking();
        }

        // When the auto battle base setting is on, IsTeleport is raised on the selected character.
        if(Config.instance.GameConfig.AutoBattleBaseSetting)
        {
            Config.instance.SelectedPlayCharacter.IsTeleport = true;
        }
    }

    #endregion

    #region Receive BossAnnihilation Event

    /// <summary>
    /// Left empty so that calls through the virtual method do nothing on this map;
    /// ReceiveBossAnnihilationEnter reaches the base logic with an explicit base call.
    /// </summary>
    public override void ReceiveEnterPlayer(PDAccountHero myAccountHero, PDAccountHero[] accountHeroes, PDMonsterInstance[] monsters = null, PDDropObject[] dropObjects = null)
    {
    }

    /// <summary>
    /// The base class handles a newly entering hero first, and then the hero is added to the
    /// participant list.
    /// </summary>
    public override void ReceiveEnterUser(PDAccountHero hero)
    {
        base.ReceiveEnterUser(hero);
        _view.gameUI.AddBossAnnihilationUserDic(hero.accountHeroId);
    }

    /// <summary>
    /// 보스 섬멸전 시작
    /// </summary>
    /// <param name="body"></param>
    public void ReceiveBossAnnihilationStartEvent(SEBBossAnnihilationStartEventBody body)
    {
        // The start event clears the participant list and ranking again. It then spawns the boss
        // and takes hp, max hp and id from the event's monster.
        _view.gameUI.ClearBossAnnihilationUserDic();
        _view.gameUI.ClearBossAnnihilationRankingList();

        CreateMonster(body.monster);
        m_fCurrentBossHp = body.monster.hp;
        BossMaxHp = body.monster.maxHP;
        BossMonsterId = body.monster.instanceId;

        Debug.Log("보스 섬멸전 보스 체력 : " + body.monster.hp );

        _view.gameUI.DungeonStart();
    }

    /// <summary>
    /// 보스 섬멸전 클리어
    /// </summary>
    /// <param name="body"></param>
    public void ReceiveBossAnnihilationClearEvent(SEBBossAnnihilationClearEventBody body)
    {
        Dictionary<int, CPlayerObject>.Enumerator StoryDungeonHeroManager = HeroManager.GetEnumerator();                        // 딕셔너리 관리자를 준비하고
        while(StoryDungeonHeroManager.MoveNext())                                                                               // 저장된 딕셔너리를 검색한다.
        {
            KeyValuePair<int, CPlayerObject> pair = StoryDungeonHeroManager.Current;
            CPlayerObject player = pair.Value;

            if (player.Dead)                                                                                                     // 죽었으면 
            {
                player.ReviveHero(player.AccountHeroData.MaxHp);                                                                 // 캐릭터를 부활 !!
            }
        }
        // Dead heroes are revived at full MaxHp before the camera focuses on the local hero.
        // HeroManager must contain PlayerId here and at the StopAuto call below.
        _view.cameraControl.FocusAction(HeroManager[PlayerId].transform, 3f);

        // Started by name, so this runs BossAnnihilationView.DungeonClear. The clear window
        // appears about three seconds later, while this method goes on applying rewards.
        _view.StartCoroutine("DungeonClear", body);
        _view.gameUI.CloseDeadPopup();
        HeroManager[PlayerId].playerControl.StopAuto(false);

        // Rewards, fame points and gold are applied only when the event lists changed inventory
        // slots. With a null list, the clear screen still runs but nothing is added.
        if (null != body.changedInventorySlots)
        {
            List<HeroGear> newItemList = new List<HeroGear>();
            if (null != body.rewardGear)
            {
                PDAccountHeroGearEx heroGear = body.rewardGear;

                // Copies each field of the reward gear into a client HeroGear. Its numeric id
                // becomes the string AccountHeroGearId that the slot loop below matches against.
                HeroGear gear = new HeroGear
                {
                    AccountHeroGearId = heroGear.id.ToString(),
                    GearId = heroGear.gearId,
                    Grade = heroGear.grade,
                    Owned = heroGear.owned,
                    Identified = heroGear.identified,

                    EnchantLevel = heroGear.enchantLevel,

                    ElementalId = heroGear.elemental,
                    ElementalLevel = heroGear.elementalLevel,

                    SocketCount = heroGear.sockets.Length,

                    Strength = heroGear.strength,
                    Agility = heroGear.agility,
                    Stamina = heroGear.stamina,
                    Intelligence = heroGear.intelligence,

                    MaxHp = heroGear.maxHP,
                    MaxMp = heroGear.maxMP,

                    PhysicalOffense = heroGear.physicalOffense,
                    MagicalOffense = heroGear.magicalOffense,
                    PhysicalDefense = heroGear.physicalDefense,
                    MagicalDefense = heroGear.magicalDefense,

                    Accuracy = heroGear.accuracy,
                    Dodge = heroGear.dodge,
                    Critical = heroGear.critical,
                    Block = heroGear.block,

                    AttackSpeed = heroGear.attackSpeed,
                    MoveSpeed = heroGear.moveSpeed,

                    OptStrength = heroGear.optStrength,
                    OptAgility = heroGear.optAgility,
                    OptIntelligence = heroGear.optIntelligence,
                    OptStamina = heroGear.optStamina,

                    OptMaxHp = heroGear.optMaxHP,
                    OptMaxMp = heroGear.optMaxMP,

                    OptPhysicalOffense = heroGear.optPhysicalOffense,
                    OptMagicalOffense = heroGear.optMagicalOffense,
                    OptPhysicalDefense = heroGear.optPhysicalDefense,
                    OptMagicalDefense = heroGear.optMagicalDefense,

                    OptAccuracy = heroGear.optAccuracy,
                    OptDodge = heroGear.optDodge,
                    OptCritical = heroGear.optCritical,
                    OptBlock = heroGear.optBlock,

                    OptAttackSpeed = heroGear.optAttackSpeed,
                    OptMoveSpeed = heroGear.optMoveSpeed,

                    OptPhysicalOffenseAmp = heroGear.optPhysicalOffenseAmp,
                    OptMagicalOffenseAmp = heroGear.optMagicalOffenseAmp,

                    OptHpAmp = heroGear.optHPAmp,
                    OptMpAmp = heroGear.optMPAmp,

                    OptHpPerSecond = heroGear.optHPPerSecond,
                    OptMpPerSecond = heroGear.optMPPerSecond,

                    OptHpPerHit = heroGear.optHPPerHit,
                    OptMpPerHit = heroGear.optMPPerHit,

                    OptAddDamage = heroGear.optAdditionalDamage,
                    OptDamageReduction = heroGear.optDamageReduction,
                    OptDamageReflex = heroGear.optDamageReflection,

                    OptAllStat = heroGear.optAllStat,

                    BlessStrength = heroGear.blessingStrength,
                    BlessAgility = heroGear.blessingAgility,
                    BlessIntelligence = heroGear.blessingIntelligence,
                    BlessStamina = heroGear.blessingStamina,
                    BlessCritical = heroGear.blessingCritical,

                    SkillDegree = heroGear.skillDegree,

                    AttrEnchantLevel = heroGear.attrEnchantLevel,
                };
                newItemList.Add(gear);

                // Each rune is stored with the gear's id as a string, its rune id and its value.
                for (int i = 0; i < heroGear.runes.Length; i++)
                {
                    gear.HeroGearRuneList.Add(new HeroGearRune(heroGear.id.ToString(), heroGear.runes[i].id, heroGear.runes[i].value));
                }
            }

            // Fame and gold are added to the local totals, and then the training notice is
            // refreshed.
            Config.instance.SelectedPlayCharacter.FamePoint += body.rewardFamePoint;
            Config.instance.SelectedPlayCharacter.OwnGold += body.rewardOwnGold;

            _view.gameUI.UpdateTrainingNotice();

            // Gear slots are always appended as new slots, while item slots are looked up by slot
            // number and then updated in place or appended.
            for (int i = 0; i < body.changedInventorySlots.Length; ++i)
            {
                PDInventorySlot changedInven = body.changedInventorySlots[i];

                if (changedInven.inventoryItemType == (int)InventoryItemType.Gear)
                {
                    // Matches slots to the reward gear by id as a string. With no reward gear the
                    // list is empty, Find returns null, and the slot is skipped.
                    HeroGear tempGear = newItemList.Find(a => a.AccountHeroGearId == changedInven.eq_accountHeroGearId.ToString());
                    if (tempGear == null)
                    {
                        continue;
                    }
                    // A gear slot always holds exactly one piece, so Count is 1.
                    InventorySlot inventorySlot = new InventorySlot { SlotNo = changedInven.slotNo, SlotItemType = (int)InventoryItemType.Gear, SlotItem = tempGear, Count = 1 };
                    Config.instance.SelectedPlayCharacter.InventoryList.Add(inventorySlot);

                    // Gear enters the inventory UI only when it has no character restriction
                    // (CharacterId 0) or belongs to the selected character, and its
                    // RequiredHeroLevel is at most TotalLevel. For example, level 30 gear on a
                    // level 25 character is stored in InventoryList but not shown.
                    if (tempGear.CharacterId == 0 || (Config.instance.SelectedPlayCharacter.CharacterId == tempGear.CharacterId))
                    {
                        if (tempGear.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel)
                        {
                            _view.gameUI.AddInventoryGear(inventorySlot);
                        }
                    }
                }
                else if (changedInven.inventoryItemType == (int)InventoryItemType.Item)
                {
                    // An existing slot takes the new count. A missing slot is created with a
                    // HeroItem built from the event's item id and owned flag.
                    InventorySlot inventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == changedInven.slotNo);
                    if (inventorySlot != null)
                    {
                        inventorySlot.Count = changedInven.cm_count;
                    }
                    else
                    {
                        inventorySlot = new InventorySlot { SlotNo = changedInven.slotNo, SlotItemType = changedInven.inventoryItemType, SlotItem = new HeroItem { ItemId = changedInven.cm_itemId, Owned = changedInven.cm_owned }, Count = changedInven.cm_count };
                        Config.instance.SelectedPlayCharacter.InventoryList.Add(inventorySlot);
                    }

                    HeroItem item = inventorySlot.SlotItem as HeroItem;

                    // Items whose type opens a use popup are also queued in
                    // MarbleInventorySlotList.
                    if (_view.gameUI.IsItemUsePopup(item.Item.ItemType))
                    {
                        _view.gameUI.MarbleInventorySlotList.Add(inventorySlot);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 보스 섬멸전 실패
    /// </summary>
    /// <param name="body"></param>
    public void ReceiveBossAnnihilationFailEvent(SEBBossAnnihilationFailEventBody body)
    {
        Dictionary<int, CPlayerObject>.Enumerator StoryDungeonHeroManager = HeroManager.GetEnumerator();                        // 딕셔너리 관리자를 준비하고
        while (StoryDungeonHeroManager.MoveNext())                                                                              // 저장된 딕셔너리를 검색한다.
        {
            KeyValuePair<int, CPlayerObject> pair = StoryDungeonHeroManager.Current;
            CPlayerObject player = pair.Value;

            if (player.Dead)                                                                                                    // 죽었으면
            {
                player.ReviveHero(player.AccountHeroData.MaxHp);                                                                // 캐릭터를 부활 !!
            }
        }
        // Unlike the clear path, fame and gold are added on failure without any condition on the
        // body.
        Config.instance.SelectedPlayCharacter.FamePoint += body.rewardFamePoint;
        Config.instance.SelectedPlayCharacter.OwnGold += body.rewardOwnGold;

        // The fail window opens at once, with no delay or win animation.
        _view.gameUI.DisplayDungeonFail(body, false, 0);
        _view.gameUI.UpdateTrainingNotice();
        HeroManager[PlayerId].playerControl.StopAuto(false);
    }

    public void ReceiveBossAnnihilationDamageChangeEvent(SEBBossAnnihilationDamageChangeEventBody body)
    {
        // Each damage event updates one hero's damage and update time in the participant list.
        _view.gameUI.UpdateBossAnnihilationUserDic(body.accountHeroId, body.damage, body.updateTime);
    }

    /// <summary>
    /// 보스 섬멸전 소환
    /// </summary>
    /// <param name="body"></param>
    public void ReceiveBossAnnihilationSummonedEvent(SEBBossAnnihilationSummonedEventBody body)
    {
        // 보스 섬멸전 Spawn
        for (int i = 0; i < body.monsters.Length; ++i)
        {
            // Each summoned monster goes through CreateMonster, which skips null entries and
            // registers new ids.
            CreateMonster(body.monsters[i]);
        }
    }

    /// <summary>
    /// Receive Boss Annihilation Exit
    /// </summary>
    /// <param name="continentId"></param>
    /// <param name="hp"></param>
    public void HandleBossAnnihilationExit(int continentId, int hp = -1) {
        // hp defaults to -1, which leaves the character's Hp and HpBar unchanged; the exit event
        // handler passes only continentId, so it takes that path.
        _view.gameUI.ClearBossAnnihilationUserDic();
        _view.gameUI.ClearBossAnnihilationRankingList();

        if(hp != -1)
        {
            Config.instance.SelectedPlayCharacter.Hp = hp;
            Config.instance.SelectedPlayCharacter.HpBar = hp;
        }

        if (Config.instance.GameConfig.AutoQuestBaseSetting) //진행중인 퀘스트가 메인퀘스트이고 행선지가 던전인 경우 
        {
            if (Config.instance.SelectedPlayCharacter.MainQuest != null && Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId == -9)
            {
                Config.instance.SelectedPlayCharacter.AutoQuest = true;
            }
        }

        // Continent 0 loads Town, and any other id loads Region_ plus at least two digits: 3 gives
        // Region_03 and 12 gives Region_12.
        string strScene = continentId == 0 ? "Town" : "Region_" + continentId.ToString("0#");
        string strPool = continentId == 0 ? "Town" : "Region";

        // The scene load runs as a coroutine on gameUI and is looked up by the name LoadScene.
        _view.gameUI.StartCoroutine("LoadScene", strScene);
    }
    #endregion
    /// <summary>
    /// Returns false only for a null monster. Otherwise it adds a Mob under instanceId unless one
    /// exists, so a repeated id keeps its first Mob, and then always calls the base spawn.
    /// </summary>
    public override bool CreateMonster(PDMonsterInstance monster)
    {
        if (monster == null)
        {
            return false;
        }

        if (!MonsterDataManager.ContainsKey(monster.instanceId))
        {
            MonsterDataManager.Add(monster.instanceId, new Mob(monster));
        }

        base.CreateMonster(monster);

        return true;
    }
}
