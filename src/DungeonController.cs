/*
 * Runs the client side of a story dungeon visit. The controller registers its Photon operation and
 * event handlers and sends the play command when it is constructed; the handler classes below
 * deserialize server bodies and call back into it. The play response updates the inventory, the
 * daily dungeon counts and the first-play and teleport flags, then calls ReceiveEnterPlayer, which
 * relies on the dungeon record that Init looked up. A boss-battle-start event pauses auto play and
 * hands the monsters to the view, and DisplayDungeonBoss stores the boss object that the clear
 * event later needs for its death sound. The clear, fail and exit events revive heroes, update the
 * character or load the next scene, all through the character state held in Config.instance.
 */
using UnityEngine;
using ClientCommon;
using ServerCommon;
using System.Collections.Generic;
using LitJson;
using System;
using DG.Tweening;
using ExitGames.Client.Photon;

/// <summary>
/// Controller for one story dungeon scene. Its talk table is keyed by story dungeon id (1 to 5),
/// and each entry holds two talk lines. ReceiveEnterPlayer opens an entry only when the current
/// dungeon's id is one of those keys.
/// </summary>
public class DungeonController : InGameController {
    //테스트 대화
    Dictionary<int, TalkScriptElement[]> m_talkScriptDic = new Dictionary<int, TalkScriptElement[]>() {
        {1, new TalkScriptElement[]{ new TalkScriptElement("Player", "Player", "A98_TXT_001"),
                          new TalkScriptElement("MONSTER_NAME_0007", "dg_talk_0001", "A98_TXT_002") }},
        {2, new TalkScriptElement[]{ new TalkScriptElement("Player", "Player", "A98_TXT_003"),
                          new TalkScriptElement("MONSTER_NAME_0011", "dg_talk_0002", "A98_TXT_004") }},
        {3, new TalkScriptElement[]{ new TalkScriptElement("Player", "Player", "A98_TXT_005"),
                          new TalkScriptElement("MONSTER_NAME_0025", "dg_talk_0003", "A98_TXT_006") }},
         {4, new TalkScriptElement[]{ new TalkScriptElement("Player", "Player", "A98_TXT_007"),
                          new TalkScriptElement("MONSTER_NAME_0039", "dg_talk_0005", "A98_TXT_008") }},
        {5, new TalkScriptElement[]{ new TalkScriptElement("MONSTER_NAME_9001", "dg_talk_0007", "A98_TXT_009"),
                                     new TalkScriptElement("MONSTER_NAME_0059", "dg_talk_0006", "A98_TXT_010") }},
    };
    //===================== Variables =====================
    private Dungeon _view;
    /// <summary>
    /// Set to the newest controller by the constructor, after ResetInstanceController runs. Because
    /// Inst has a public setter, other code can replace or clear it.
    /// </summary>
    private static DungeonController _instance;

    public static DungeonController Inst
    {
        get { return DungeonController._instance; }

        set { DungeonController._instance = value; }
    }

    /// <summary>
    /// Assigned only in DisplayDungeonBoss, and read in ReceiveClearDungeonEvent for the death
    /// sound. The clear event must therefore arrive after the boss has been created.
    /// </summary>
    private GameObject m_objBoss;
    /// <summary>
    /// Filled by Init, and only when the selected StoryDungeonId is nonzero. DungeonName and
    /// ReceiveEnterPlayer both read it.
    /// </summary>
    private StoryDungeon m_storyDungeon;

    public string DungeonName
    {
        get { return m_storyDungeon.Name; }
    }
    //===================== Constructor =====================
    public DungeonController(View controlledView, byte subOperationCode = 1) : base(controlledView, subOperationCode) {
        // The view is cast straight to Dungeon, so this controller expects to be constructed for a
        // Dungeon view.
        _view = (Dungeon)controlledView;
        _location = PlayerLocation.Dungeon;

        // The previous instance controller is reset before _instance points at this one, so Inst
        // never refers to both at once.
        ResetInstanceController();
        _instance = this;

        // Registered before SendEnterDungeon runs, so the play response sent a few lines below
        // already has EnterDungeonHandler to receive it.
        OperationHandlers.Add((short)ClientCommandName.CommandBody_StoryDungeonPlay,
            new EnterDungeonHandler(this));

        OperationHandlers.Add((short)ClientCommandName.CommandBody_SetMonsterOwnership,
                     new SetMonsterDungeonOwnershipHandler(this));

        EventSubCodeHandlers.Add((short)ClientEventName.SEBStoryDungeonBossBattleStart,
                                 new StoryDungeonBossBattleStartEventHandler(this));

        EventSubCodeHandlers.Add((short)ClientEventName.SEBStoryDungeonClear,
                                 new StoryDungeonClearEventHandler(this));

        EventSubCodeHandlers.Add((short)ClientEventName.SEBStoryDungeonFail,
                                 new StoryDungeonFailEventHandler(this));

        EventSubCodeHandlers.Add((short)ClientEventName.SEBStoryDungeonExit,
                                 new StoryDungeonExitEventHandler(this));

        // An id of 0 means no story dungeon is selected. In that case Init is skipped and
        // m_storyDungeon stays null.
        if (Config.instance.SelectedPlayCharacter.StoryDungeonId != 0) {
            Init();
        }

        SendEnterDungeon();
        
        // The story dungeon id and difficulty are copied into InDungeonInfo here.
        // ReceiveClearDungeonEvent reads that difficulty to choose which clear counter to raise,
        // and EnterDungeonHandler reads it to find the best play time.
        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.Dungeon;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = Config.instance.SelectedPlayCharacter.StoryDungeonId;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = Config.instance.SelectedPlayCharacter.StoryDungeonDifficultyLevel;

        // Auto quest is switched off while inside the dungeon. ReceiveExitDungeonEvent may switch
        // it back on when leaving.
        Config.instance.SelectedPlayCharacter.AutoQuest = false;
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;

        _view.FollowBackCamera(false);
    }
    //===================== Methods for Game Logic =====================
    void Init() {
        // Looks up the selected story dungeon across all continents, turns on the matching
        // obstacle objects under "Stage", and caches the record in m_storyDungeon.
        StoryDungeon storyDungeon = null;

        // The inner break only leaves the continent's list, so the null check after it is what
        // stops the outer loop at the first continent holding the id.
        for (int i = 0; i < Config.instance.ContinentList.Count; i++) {
            for (int j = 0; j < Config.instance.ContinentList[i].StoryDungeonList.Count; j++) {
                if (Config.instance.SelectedPlayCharacter.StoryDungeonId == Config.instance.ContinentList[i].StoryDungeonList[j].StoryDungeonId) {
                    storyDungeon = Config.instance.ContinentList[i].StoryDungeonList[j]; //던전 이름을 가져옴
                    break;
                }
            }

            if (storyDungeon != null) {
                break;
            }
        }

        Transform stage = GameObject.Find("Stage").transform;

        for (int i = 0; i < storyDungeon.StoryDungeonObstacleList.Count; i++) {
            // Each obstacle id is formatted with "0#", so id 3 finds the child "Noway_03" and id
            // 12 finds "Noway_12". Every listed obstacle is shown with SetActive(true).
            stage.FindChild("Noway_" + storyDungeon.StoryDungeonObstacleList[i].ObstacleId.ToString("0#")).gameObject.SetActive(true);
        }

        m_storyDungeon = storyDungeon;
    }

    /// <summary>
    /// Sends the play command with the selected difficulty and dungeon id. EnterDungeonHandler
    /// handles the reply under the same command name.
    /// </summary>
    private void SendEnterDungeon() {
        Debug.Log("Send Enter Dungeon :: " + OperationHandlers.Count);

        CommandBody.StoryDungeonPlayCommandBody body = new CommandBody.StoryDungeonPlayCommandBody();

        DateTime tt = Config.instance.GameConfig.ServerTime;
        tt.AddSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
        tt = tt.Date;
        body.difficulty = Config.instance.SelectedPlayCharacter.StoryDungeonDifficultyLevel;
        Debug.Log("body.difficulty :: " + body.difficulty + " StoryDungeon ID :: " + Config.instance.SelectedPlayCharacter.StoryDungeonId);
        body.storyDungeonId = Config.instance.SelectedPlayCharacter.StoryDungeonId;
        SendGenericCommand(body, ClientCommandName.CommandBody_StoryDungeonPlay);
    }

    public void SendExitDungeon() {
       
    }

    /// <summary>
    /// Sends an enter-portal command with the portal id fixed at 1.
    /// </summary>
    private void SendHeroPortalEnterCommand() {
        CommandBody.EnterPortalCommandBody body = new CommandBody.EnterPortalCommandBody();
        int portalId = 1;
        body.portalId = portalId;
        SendGenericCommand(body, ClientCommandName.CommandBody_EnterPortal);
    }

    /// <summary>
    /// The retry flag is set before the scene loads. EnterDungeonHandler later reads it to treat
    /// the new run as a repeat, so IsFirstPlay becomes false.
    /// </summary>
    public void retryDungeon(string sSceneName) {
        Config.instance.SelectedPlayCharacter.IsRetryStoryDungeon = true;
        _view.gameUI.StartCoroutine("LoadScene", sSceneName);
    }

    public void SendStoryDungeonExitEvent() {
        ClientEventBody.CEBStoryDungeonExitEventBody body = new ClientEventBody.CEBStoryDungeonExitEventBody();

        SendGenericEvent(body, ClientEventName.CEBStoryDungeonExit);
    }

    public void SendStoryDungeonAbandonEvent() {
        ClientEventBody.CEBStoryDungeonAbandonEventBody body = new ClientEventBody.CEBStoryDungeonAbandonEventBody();

        SendGenericEvent(body, ClientEventName.CEBStoryDungeonAbandon);
    }

    public void SendExpDungeonExitEvent() {
        ClientEventBody.CEBExpDungeonExitEventBody body = new ClientEventBody.CEBExpDungeonExitEventBody();

        SendGenericEvent(body, ClientEventName.CEBExpDungeonExit);
    }

    /// <summary>
    /// Auto play is stopped on the player before the abandon event goes out. The story dungeon
    /// abandon does not do this.
    /// </summary>
    public void SendExpDungeonAbandonEvent() {
        ClientEventBody.CEBExpDungeonAbandonEventBody body = new ClientEventBody.CEBExpDungeonAbandonEventBody();

        FindPlayer().GetComponent<PlayerControl>().StopAuto(false);

        SendGenericEvent(body, ClientEventName.CEBExpDungeonAbandon);
    }

    /// <summary>
    /// Runs the base enter logic first and then adds dungeon-only steps: the opening talk, a
    /// refresh of the assignment button, and a preload of the boss model for the chosen difficulty.
    /// </summary>
    public override void ReceiveEnterPlayer(PacketData.PDAccountHero myAccountHero, PacketData.PDAccountHero[] accountHeroes, PacketData.PDMonsterInstance[] monsters = null, PacketData.PDDropObject[] dropObjects = null) {
        Debug.Log("Player Position :: " + myAccountHero.position.x + " , " + myAccountHero.position.y + " , " + myAccountHero.position.z + " Is Flying :: " + Config.instance.SelectedPlayCharacter.IsFlying);

        base.ReceiveEnterPlayer(myAccountHero, accountHeroes, monsters, dropObjects);

        // The talk opens only if all of these hold: the dungeon id has a script, the main quest
        // exists, its type is STORYDUNGEON, and its TargetContinentId is -1.
        if (m_talkScriptDic.ContainsKey(m_storyDungeon.StoryDungeonId) && Config.instance.SelectedPlayCharacter.MainQuest != null && Config.instance.SelectedPlayCharacter.MainQuest.Type == (int)GlobalDefine.Quest.Type.STORYDUNGEON) {
            if (Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId == -1) {
                _view.OpenDungeonTalk(m_talkScriptDic[m_storyDungeon.StoryDungeonId]);
            }
        }

        _view.gameUI.UpdateAssignmentButton();

        // 던전이 열리는 순간에 보스 몬스터를 미리 객체만 생성시켜서 몬스터 등장 마지막에 Render Off 처리
        StoryDungeonDifficulty selectDifficuty = m_storyDungeon.StoryDungeonDifficultyList.Find((StoryDungeonDifficulty a) => { return a.Difficulty == Config.instance.SelectedPlayCharacter.StoryDungeonDifficultyLevel; });

        if (selectDifficuty != null) {
            Monster monster = Config.instance.MonsterList.Find((Monster a) => { return a.MonsterId == selectDifficuty.MonsterId; });
            
            if (monster != null) {
                // The character id is formatted with "000#", so id 7 loads the asset "mon_0007"
                // from the "monster" bundle.
                GameObject mon = Config.instance.LoadBundleAsset<GameObject>("monster", "mon_" + monster.MonsterCharacterId.ToString("000#"));
                // The instance is created only to be handed straight to the view's
                // DestroyGameObject. It is not kept in any field.
                GameObject tmpBoss = GameObject.Instantiate<GameObject>(mon);
                _view.DestroyGameObject(tmpBoss);
            }
        }
    }

    /// <summary>
    /// Handles the server's clear event. It closes the dead popup, revives the player, counts the
    /// clear, plays the boss death sound, starts the view's DungeonClear coroutine, and stores the
    /// clear grade on the matching difficulty.
    /// </summary>
    public void ReceiveClearDungeonEvent(ServerEventBody.SEBStoryDungeonClearEventBody dungeonClearEventBody) {
        _view.gameUI.CloseDeadPopup();
        _view.gameUI.m_bOpenDeadPopup = false;
        FindPlayer().playerControl.RevivePlayerAfterClear();

        // Only difficulty levels 1, 2 and 3 have a counter. Any other level falls through the
        // switch and no clear count is added.
        switch (Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel) {
            case 1:
                Config.instance.SelectedPlayCharacter.AddDifficulty1DungeonClearCount();
                break;

            case 2:
                Config.instance.SelectedPlayCharacter.AddDifficulty2DungeonClearCount();
                break;

            case 3:
                Config.instance.SelectedPlayCharacter.AddDifficulty3DungeonClearCount();
                break;
        }

        _view.cameraControl.FocusAction(FindPlayer().transform, 3f);

        // m_objBoss must already be set by DisplayDungeonBoss, because its CMonsterObject
        // component supplies the death sound.
        CMonsterObject mobScript = m_objBoss.GetComponent<CMonsterObject>();

        mobScript.PlayDeadSound();
        _view.StartCoroutine("DungeonClear", dungeonClearEventBody);
        
        // The character is refreshed from the accountHero sent with the clear event before auto
        // play is stopped on the local hero.
        UpdateCharacter(dungeonClearEventBody.accountHero);
        HeroManager[PlayerId].playerControl.StopAuto(false);

        // The break exits only the inner loop, so every continent is still scanned. Each dungeon
        // whose id matches gets the grade on the difficulty entry for the selected level.
        for (int i = 0; i < Config.instance.ContinentList.Count; i++) {
            for (int j = 0; j < Config.instance.ContinentList[i].StoryDungeonList.Count; j++) {
                if (Config.instance.SelectedPlayCharacter.StoryDungeonId == Config.instance.ContinentList[i].StoryDungeonList[j].StoryDungeonId) {
                    Config.instance.ContinentList[i].StoryDungeonList[j].StoryDungeonDifficultyList.Find((StoryDungeonDifficulty a) => { return a.Difficulty == Config.instance.SelectedPlayCharacter.StoryDungeonDifficultyLevel; }).SetDungeonClearGradeId(dungeonClearEventBody.clearGradeId);
                    break;
                }
            }
        }
        
    }

    /// <summary>
    /// Brings every dead hero back at full MaxHp before showing the fail screen. It then updates
    /// the character from the fail body and stops auto play.
    /// </summary>
    public void ReceiveFailDungeonEvent(ServerEventBody.SEBStoryDungeonFailEventBody dungeonFailEventBody) {
        foreach (CPlayerObject hero in HeroManager.Values) {
            if (hero.Dead == true) {
                hero.ReviveHero(hero.AccountHeroData.MaxHp);
            }
        }

        _view.gameUI.DisplayDungeonFail(dungeonFailEventBody);

        UpdateCharacter(dungeonFailEventBody.accountHero);
        HeroManager[PlayerId].playerControl.StopAuto(false);
    }

    /// <summary>
    /// Handles leaving the dungeon. It clears the automove target, marks the dead popup as open,
    /// revives dead heroes, resets the retry and first-play flags, and loads the next scene.
    /// </summary>
    public void ReceiveExitDungeonEvent(ServerEventBody.SEBStoryDungeonExitEventBody body) {
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;
        _view.gameUI.m_bOpenDeadPopup = true;

        foreach (CPlayerObject hero in HeroManager.Values) {
            if (hero.Dead == true) {
                hero.ReviveHero(hero.AccountHeroData.MaxHp);
            }
        }
        
        Config.instance.SelectedPlayCharacter.IsRetryStoryDungeon = false;
        Config.instance.SelectedPlayCharacter.IsFirstPlay = false;

        // Auto quest comes back on only when three things hold: the auto-quest setting is on, a
        // main quest exists, and its TargetContinentId is -1.
        if (Config.instance.GameConfig.AutoQuestBaseSetting && Config.instance.SelectedPlayCharacter.MainQuest != null && 
            Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId == -1) { //메인퀘스트 자동진행 중이고, 퀘스트 대륙이 아닌경우
            Config.instance.SelectedPlayCharacter.AutoQuest = true;
        }

        // A continentId of 0 returns to "Town". Any other id is formatted with "0#", so 2 loads
        // "Region_02" and 12 loads "Region_12".
        string scene = (body.continentId == 0) ? "Town" : "Region_" + body.continentId.ToString("0#");
        _view.gameUI.StartCoroutine("LoadScene", scene);
    }

    /// <summary>
    /// Marks the dungeon state OPEN and stops auto play. It then hands the boss monsters to the
    /// view's DungeonBossWaitSec coroutine.
    /// </summary>
    public void ReceiveMonstersAddEvent(PacketData.PDStoryDungeonMonsterInstance[] monsters) {

        _view.gameUI.UpdateDungeonState((int)StoryDungeon.State.OPEN);

        bool bAuto = false;
        // The auto-attack flag is read before StopAuto runs, so the state from before the pause
        // can still be passed on as bAuto.
        bAuto = FindPlayer().playerControl.IsAutoAttack;

        FindPlayer().playerControl.StopAuto(false);
        FindPlayer().playerControl.m_bAutoBattle = false;

        _view.StartCoroutine(_view.DungeonBossWaitSec(monsters, bAuto));
    }

    /// <summary>
    /// Creates each monster in the array and records its Mob data only when the instance id is not
    /// already known. It then starts the boss appearance on the view.
    /// </summary>
    public void DisplayDungeonBoss(PacketData.PDStoryDungeonMonsterInstance[] monsters, bool bAuto) {
        Debug.Log("Create Start");
        string strMonsterName = null;
        for(int i = 0; i < monsters.Length; i++) {
            if (!MonsterDataManager.ContainsKey(monsters[i].instanceId)) {
                MonsterDataManager.Add(monsters[i].instanceId, new Mob(monsters[i]));
            }
            CreateMonster(monsters[i]);
            Debug.Log("Create Finish");
            // Each pass overwrites m_objBoss and the name, so with several monsters the last one
            // in the array counts as the boss. An empty array leaves m_objBoss as it was and the
            // name null.
            m_objBoss = MonsterManager[monsters[i].instanceId].gameObject;

            strMonsterName = MonsterManager[monsters[i].instanceId].MobData.Name;

        }
        _view.DungeonBossAppears(m_objBoss.transform, FindPlayer().playerControl, DungeonName, strMonsterName, bAuto);
    }
}

/// <summary>
/// Handles a hero-enter event under the Town event code. It deserializes the body and passes the
/// entering hero to ReceiveEnterUser.
/// </summary>
public class EnterDungeonEventHandler : PhotonEventHandler {

    public EnterDungeonEventHandler(DungeonController controller) : base(controller) {}

    //===================== Method for PhotonEventHandler =====================
    public override byte Code {
        get {
            return (byte)ClientEventCode.Town;
        }
    }

    public override int? SubCode {
        get {
            return base.SubCode;
        }
    }

    public override void OnHandleEvent(EventData eventData) {
        Debug.Log("EnterDungeonEventHandler :: " + eventData.Code);
        DungeonController controller = _controller as DungeonController;
        if(controller != null) {
            ServerEventBody.SEBHeroEnterEventBody body = Body.DeserializeRaw<ServerEventBody.SEBHeroEnterEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBody]);
            controller.ReceiveEnterUser(body.accountHero);
        }
    }
}

/// <summary>
/// Handles the reply to the story dungeon play command. It applies any inventory change, updates
/// the daily dungeon counts, enters the player, and sets the first-play and teleport flags.
/// </summary>
public class EnterDungeonHandler : PhotonOperationHandler {
    public EnterDungeonHandler(DungeonController controller) : base(controller) {}

    // ===================== Method for PhotonEventHandler ===================== //
    public override byte Code {
        get { return (byte)ClientCommandCode.StoryDungeon; }
    }

    public override void OnHandleResponse(OperationResponse response) {
        Debug.Log(string.Format("EnterDungeonHandler::OnHandleResponse : {0}:{1}",
                                    response.ReturnCode, response.DebugMessage));

        DungeonController dungeonController = _controller as DungeonController;
        // A null body sends the client back to the previous scene, through the else branch at the
        // end of this method.
        if ((byte[])response.Parameters[(byte)ParameterCode.Body] != null) {
            // The current server time is estimated as the server time stored in GameConfig plus
            // the real seconds elapsed since it was recorded. Its date is then compared with
            // body.date.
            TimeSpan timeDistance = TimeSpan.FromSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
            DateTime checkDate = Config.instance.GameConfig.ServerTime + timeDistance;

            if (dungeonController != null) {

                CommandBody.StoryDungeonPlayResponseBody body = Body.DeserializeRaw<CommandBody.StoryDungeonPlayResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);

                StoryDungeon storyDungeon = null;
                ClientCommon.PacketData.PDInventorySlot material = body.changedInventorySlot;
                if (material != null) {
                    // A gear slot is simply removed. An item slot is replaced by a new slot that
                    // takes its item id, owned flag and count from the server.
                    if (material.inventoryItemType == ItemType.Gear) {
                        Config.instance.SelectedPlayCharacter.InventoryList.RemoveAll(a => { return a.SlotNo == material.slotNo; });
                    }
                    else if (material.inventoryItemType == ItemType.Item) {
                        InventorySlot changeSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => { return a.SlotNo == material.slotNo; });
                        int itemCount = -1;
                        if (changeSlot != null) {
                            int exceptSlotItemId = changeSlot.SlotItemId;
                            Config.instance.SelectedPlayCharacter.InventoryList.Remove(changeSlot);

                            if (exceptSlotItemId == material.cm_itemId) {
                                //이전 아이템과 같다면 갯수를 뺀다
                                itemCount = material.cm_count - changeSlot.Count;
                            }
                            else {
                                itemCount = material.cm_count;
                            }
                        }
                        else {
                            itemCount = material.cm_count;
                        }


                        // The new slot's Count is the server's cm_count, so the client total
                        // matches what the server reports for that slot.
                        changeSlot = new InventorySlot() {
                            SlotNo = material.slotNo,
                            SlotItemType = material.inventoryItemType,
                            SlotItem = new HeroItem() {
                                ItemId = material.cm_itemId,
                                Owned = material.cm_owned,
                            },
                            Count = material.cm_count
                        };


                        Config.instance.SelectedPlayCharacter.InventoryList.Add(changeSlot);
                    }
                }

                // When the server's date equals the estimated current date, the matching dungeon's
                // count is raised. This happens only if the main quest id is already past the
                // dungeon's required quest id.
                if (body.date == checkDate.Date) {
                    for (int i = 0; i < Config.instance.ContinentList.Count; i++) {
                        for (int j = 0; j < Config.instance.ContinentList[i].StoryDungeonList.Count; j++) {
                            if (Config.instance.ContinentList[i].StoryDungeonList[j].StoryDungeonId == Config.instance.SelectedPlayCharacter.StoryDungeonId) {
                                storyDungeon = Config.instance.ContinentList[i].StoryDungeonList[j];

                                // Check quest successful.
                                if (Config.instance.SelectedPlayCharacter.MainQuestId > storyDungeon.RequiredMainQuestId) {
                                    storyDungeon.UpdateStoryDungeonCount();
                                }
                                break;
                            }
                        }

                        if (storyDungeon != null) {
                            break;
                        }
                    }
                }
                else {
                    // When the dates differ, all dungeon counts are reset first. The dungeon is
                    // then only looked up, and its count is not raised.
                    Config.instance.ResetDungeonCounts();

                    for (int i = 0; i < Config.instance.ContinentList.Count && storyDungeon == null; i++) {
                        storyDungeon = Config.instance.ContinentList[i].StoryDungeonList.Find(a => { return a.StoryDungeonId == Config.instance.SelectedPlayCharacter.StoryDungeonId; });
                    }
                }

                // No other heroes are passed, so only this player's hero and the dungeon's
                // monsters are entered.
                dungeonController.ReceiveEnterPlayer(body.myAccountHero, null, body.monsters);

                // Play flags are set only when one of these holds: there is no main quest, the
                // quest has a target continent, or the dungeon id is above 5. Otherwise the flags
                // stay as they were.
                if (Config.instance.SelectedPlayCharacter.MainQuest == null || Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId != -1 || Config.instance.SelectedPlayCharacter.StoryDungeonId > 5) {

                    // A dungeon counts as cleared when its difficulty entry has a BestPlayTime
                    // above 0.
                    bool bClearDungeon = storyDungeon.StoryDungeonDifficultyList.Find(diff => { return diff.Difficulty == Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel; }).BestPlayTime > 0;

                    PlayerControl playercontrol = dungeonController.FindPlayer().GetComponent<PlayerControl>();
                    // On a retry or an already cleared dungeon, IsFirstPlay is false and
                    // IsTeleport follows AutoBattleBaseSetting. On a first run, IsFirstPlay is
                    // true and IsTeleport is false.
                    if (Config.instance.SelectedPlayCharacter.IsRetryStoryDungeon == true || bClearDungeon == true) {
                        if (Config.instance.GameConfig.AutoBattleBaseSetting == true) {
                            Config.instance.SelectedPlayCharacter.IsFirstPlay = false;
                            Config.instance.SelectedPlayCharacter.IsTeleport = true;

                        }
                        else {
                            Config.instance.SelectedPlayCharacter.IsFirstPlay = false;
                            Config.instance.SelectedPlayCharacter.IsTeleport = false;

                        }
                    }
                    else {
                        Config.instance.SelectedPlayCharacter.IsFirstPlay = true;
                        Config.instance.SelectedPlayCharacter.IsTeleport = false;
                    }
                }
            }
        }
        else {
            dungeonController.MovePrevScene();
        }
    }
}

/// <summary>
/// Handles a hero-exit event under the Town event code. It passes the leaving hero's id to
/// ReceiveExitUser.
/// </summary>
public class ExitDungeonEventHandler : PhotonEventHandler {
    public ExitDungeonEventHandler(DungeonController controller) : base(controller) { }

    // ===================== Property ===================== //
    public override byte Code {
        get {
            return (byte)ClientEventCode.Town;
        }
    }

    public override int? SubCode {
        get {
            return base.SubCode;
        }
    }

    // ===================== Method for PhotonEventHandler ===================== //
    public override void OnHandleEvent(EventData eventData) {
        Debug.Log("EnterDungeonEventHandler :: " + eventData.Code);
        DungeonController controller = _controller as DungeonController;
        if (controller != null) {
            ServerEventBody.SEBHeroExitEventBody body = Body.DeserializeRaw<ServerEventBody.SEBHeroExitEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBody]);
            controller.ReceiveExitUser(body.accountHeroId);
        }
    }
}

/// <summary>
/// Takes operation responses under the Exit command code and does nothing with them.
/// </summary>
public class ExitDungeonHandler : PhotonOperationHandler {
    public ExitDungeonHandler(DungeonController controller) : base(controller) { }
    //===================== Method for PhotonEventHandler =====================
    public override byte Code {
        get {
            return (byte)ClientCommandCode.Exit;
        }
    }

    public override void OnHandleResponse(OperationResponse response) {

    }
}

/// <summary>
/// Forwards the server's monster ownership result to ReceiveMonsterOwnerShipEvent.
/// </summary>
public class SetMonsterDungeonOwnershipHandler : PhotonOperationHandler {
    public SetMonsterDungeonOwnershipHandler(DungeonController controller) : base(controller) {}
    //===================== Property =====================
    public override byte Code {
        get {
            return (byte)ClientCommandCode.Map;
        }
    }
    //===================== Method for PhotonEvenventHandler =====================
    public override void OnHandleResponse(OperationResponse response) {
        // The body is decoded to UTF-8 text only to check it for null. The same bytes are then
        // deserialized as the ownership response.
        string debug = System.Text.Encoding.UTF8.GetString((byte[])response.Parameters[(byte)ParameterCode.Body]);
        if (debug != null) {
            DungeonController territoryController = _controller as DungeonController;

            if (territoryController != null) {
                CommandBody.SetMonsterOwnershipResponseBody body = Body.DeserializeRaw<CommandBody.SetMonsterOwnershipResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);

                territoryController.ReceiveMonsterOwnerShipEvent(body.isSet);
            }
        }
    }
}

/// <summary>
/// On the boss-battle-start event, it deserializes the monster list and starts the boss sequence
/// through ReceiveMonstersAddEvent.
/// </summary>
public class StoryDungeonBossBattleStartEventHandler : PhotonEventHandler {
    public StoryDungeonBossBattleStartEventHandler(DungeonController controller) : base(controller) {}
    // ===================== Property ===================== //
    public override byte Code {
        get {
            return (byte)ClientEventCode.Dungeon;
        }
    }

    public override int? SubCode
    {
        get
        {
            return base.SubCode;
        }
    }

    public override void OnHandleEvent(EventData eventData) {
        DungeonController controller = _controller as DungeonController;
        if(controller != null) {
            ServerEventBody.SEBStoryDungeonBossBattleStartEventBody body = Body.DeserializeRaw<ServerEventBody.SEBStoryDungeonBossBattleStartEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBody]);
            controller.ReceiveMonstersAddEvent(body.monsters);
        }
    }
}

/// <summary>
/// Hands the clear event to the controller, then updates the daily dungeon entries and the main
/// quest objective.
/// </summary>
public class StoryDungeonClearEventHandler : PhotonEventHandler {
    public StoryDungeonClearEventHandler(DungeonController controller) : base(controller) {}
    //===================== Property =====================
    public override byte Code {
        get {
            return (byte)ClientEventCode.Dungeon;
        }
    }

    public override int? SubCode {
        get {
            return base.SubCode;
        }
    }

    //===================== Method for PhotonEventHandler =====================
    public override void OnHandleEvent(EventData eventData) {
        Debug.Log("StoryDungeonClearEventHandler :: " + eventData.Code);

        DungeonController dungeonController = _controller as DungeonController;
        if (dungeonController != null) {
            ServerEventBody.SEBStoryDungeonClearEventBody dungeonClearEventBody = Body.DeserializeRaw<ServerEventBody.SEBStoryDungeonClearEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBody]);

            dungeonController.ReceiveClearDungeonEvent(dungeonClearEventBody);

            // 일일 임무 '던전 플레이'관련 카운트 증가
            List<DailyActiveEntry> actives = Config.instance.DailyActiveEntryList.FindAll(a => { return a.ObjectType == (int)DailyActiveEntry.ObjectTypeIndex.Dungeon; });

            for (int i = 0; i < actives.Count; i++) {
                actives[i].CurrentObjectCount++;
            }

            // Only a main quest with a negative TargetContinentId is checked, and only -1 leads to
            // the objective test. Other negative values change nothing.
            if (Config.instance.SelectedPlayCharacter.MainQuest != null && Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId < 0) {

                if (Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId == -1) { //메인 퀘스트 던전 플레이 카운트 증가
                    // The dungeon is looked up in the character's current continent, not across
                    // all continents as in Init.
                    StoryDungeon storyDungeon = Config.instance.ContinentList.Find(a => { return a.ContinentId == Config.instance.SelectedPlayCharacter.ContinentId; })
                        .StoryDungeonList.Find(a => { return a.StoryDungeonId == Config.instance.SelectedPlayCharacter.StoryDungeonId; });

                    // The objective is marked complete only when the main quest id equals the
                    // dungeon's required quest id exactly.
                    if (Config.instance.SelectedPlayCharacter.MainQuestId == storyDungeon.RequiredMainQuestId) {
                        Config.instance.SelectedPlayCharacter.MainQuest.ObjectiveCompleted = true;
                    }
                }
            }
        }
    }
}

/// <summary>
/// Handles the pick-all clear reward reply under the QuestReward command code. On success it passes
/// the changed slots, dia and reward gears to the game UI.
/// </summary>
public class StoryDungeonClearRewardPickAllHandler : PhotonOperationHandler {
    InGameController _controller;
    public StoryDungeonClearRewardPickAllHandler(InGameController controller) : base(controller) {
        _controller = controller;
    }

    //===================== Method for PhotonEventHandler =====================
    public override byte Code {
        get {
            return (byte)ClientCommandCode.QuestReward;
        }
    }

    public override void OnHandleResponse(OperationResponse response) {
        Debug.Log(string.Format("StoryDungeonClearRewardPickAllHandler::OnHandleResponse : {0}:{1}",
                                    response.ReturnCode, response.DebugMessage));

        // Any return code other than Successful only logs, and the UI is not called.
        if (response.ReturnCode == (short)ReturnCode.Successful) {
            CommandBody.StoryDungeonClearRewardPickAllResponseBody body = Body.DeserializeRaw<CommandBody.StoryDungeonClearRewardPickAllResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);

            
            (_controller.ControlledView as InGame).gameUI.ResponseRewardPickAll(body.changedInventorySlots, body.dia, body.rewardGears);
        }
    }
}

/// <summary>
/// Handles the single clear reward pick reply under the same QuestReward command code as the
/// pick-all handler.
/// </summary>
public class StoryDungeonClearRewardPickHandler : PhotonOperationHandler {
    InGameController _controller;
    public StoryDungeonClearRewardPickHandler(InGameController controller) : base(controller) {
        _controller = controller;
    }

    //===================== Method for PhotonEventHandler =====================
    public override byte Code {
        get {
            return (byte)ClientCommandCode.QuestReward;
        }
    }

    public override void OnHandleResponse(OperationResponse response) {
        Debug.Log(string.Format("StoryDungeonClearRewardPickHandler::OnHandleResponse : {0}:{1}",
                                    response.ReturnCode, response.DebugMessage));

        if (response.ReturnCode == (short)ReturnCode.Successful) {
            CommandBody.StoryDungeonClearRewardPickResponseBody body = Body.DeserializeRaw<CommandBody.StoryDungeonClearRewardPickResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);

            ClientCommon.PacketData.PDInventorySlot[] changedInventorySlots = null;
            // A single changed slot is wrapped in a one-element array so the UI gets the same
            // array shape as for pick-all. With no changed slot, null is passed.
            if (body.changedInventorySlot != null) {
                changedInventorySlots = new ClientCommon.PacketData.PDInventorySlot[] { body.changedInventorySlot };
            }

            (_controller.ControlledView as InGame).gameUI.ResponseRewardPick(changedInventorySlots, body.dia, body.pickedPickEntryId, body.rewardGear);
        }
    }
}

/// <summary>
/// Deserializes the story dungeon exit event and hands it to ReceiveExitDungeonEvent, which picks
/// and loads the next scene.
/// </summary>
public class StoryDungeonExitEventHandler : PhotonEventHandler {
    public StoryDungeonExitEventHandler(DungeonController controller) : base(controller) {}
    //===================== Property =====================
    public override byte Code {
        get {
            return (byte)ClientEventCode.Dungeon;
        }
    }

    public override int? SubCode {
        get {
            return base.SubCode;
        }
    }

    //===================== Method for PhotonEventHandler =====================
    public override void OnHandleEvent(EventData eventData) {
        Debug.Log("StoryDungeonExitEventHandler :: " + eventData.Code);
       
        DungeonController dungeonController = _controller as DungeonController;
        if (dungeonController != null) {
            ServerEventBody.SEBStoryDungeonExitEventBody dungeonExitEventBody = Body.DeserializeRaw<ServerEventBody.SEBStoryDungeonExitEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBody]);

            dungeonController.ReceiveExitDungeonEvent(dungeonExitEventBody);
        }
    }
}

/// <summary>
/// Deserializes the story dungeon fail event and hands it to ReceiveFailDungeonEvent, which revives
/// heroes and shows the fail screen.
/// </summary>
public class StoryDungeonFailEventHandler : PhotonEventHandler {
    public StoryDungeonFailEventHandler(DungeonController controller) : base(controller) {}
    //===================== Property =====================
    public override byte Code {
        get {
            return (byte)ClientEventCode.Dungeon;
        }
    }

    public override int? SubCode {
        get {
            return base.SubCode;
        }
    }

    //===================== Method for PhotonEventHandler =====================
    public override void OnHandleEvent(EventData eventData) {
        Debug.Log("StoryDungeonFailEventHandler :: " + eventData.Code);

        DungeonController dungeonController = _controller as DungeonController;
        if (dungeonController != null) {
            ServerEventBody.SEBStoryDungeonFailEventBody dungeonFailEventBody = Body.DeserializeRaw<ServerEventBody.SEBStoryDungeonFailEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBody]);

            dungeonController.ReceiveFailDungeonEvent(dungeonFailEventBody);
        }
    }
}
