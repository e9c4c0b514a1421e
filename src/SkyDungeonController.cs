/*
 * Runs the client side of a party sky dungeon. The constructor binds to the view, registers
 * command and server-event handlers, and finds the dungeon and party in Config. If the local
 * player is the party master, it sends the start command. It then records the dungeon in the
 * character's in-dungeon info and spawns every party member. Server events then move the dungeon
 * through play, boss, clear or fail, and each step updates gameUI. The boss arrives by this path:
 * ReceiveMonstersAddEvent, then the view's two-second coroutine, then DisplayDungeonBoss, then the
 * view's DungeonBossAppears. The clear event reads the m_objBoss that this path sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ClientCommon;
using ClientCommon.PacketData;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;

/// <summary>
/// Controller Class for "SkyDungeon" Scene
/// </summary>
/// 
public class SkyDungeonController : PartyDungeonController
{
    // A field that refers to the SkyDungeon View to be controlled.
    private SkyDungeonView _view = null;
    /// <summary>
    /// Assigned in the constructor, so Inst returns the most recently constructed controller.
    /// </summary>
    private static SkyDungeonController _instance;
    /// <summary>
    /// Set by DisplayDungeonBoss to the last monster it spawns. ReceiveSkyDungeonClearEvent
    /// dereferences it, so a clear event relies on a boss having been displayed first.
    /// </summary>
    GameObject m_objBoss = null;
    /// <summary>
    /// The dungeon entry whose DungeonId matches the character's SkyDungeonId; DungeonName and
    /// SetPlayers both read from it.
    /// </summary>
    SkyDungeon m_skydungeon = null;

    /// <summary>
    /// Constructor
    /// Constructor creates Controller that has a reference to passed View.
    /// Additionally, It registers corresponding handlers for responses/events
    /// that are supposed to be handled by this Controller.
    /// </summary>
    public SkyDungeonController(View controlledView, Byte subOperationCode = 1)
        : base(controlledView, subOperationCode)
    {
        _view = (SkyDungeonView)controlledView;
        _location = PlayerLocation.SkyDungeon;

        ResetInstanceController();

        // The log stages 0, 20, 40, 60, 80 and 100 advance alongside the loading bar (0.6 to 0.9);
        // SetPlayers sends stage 100 and then ends the scene change.
        _view.gameUI.SendLog("SkyDungeon", 0);

        _view.gameUI.SetLoadingProgressValue(0.6f);

        _instance = this;
        // Responses are routed by command code and server events by event code; each code is
        // registered exactly once here.
        OperationHandlers.Add((Int16)ClientCommandName.SkyDungeonStart, new SkyDungeonStartHandler(this));
        OperationHandlers.Add((Int16)ClientCommandName.SkyDungeonAbandon, new SkyDungeonAbandonHandler(this));
        OperationHandlers.Add((Int16)ClientCommandName.SetMonsterOwnership, new SetMonsterOwnershipHandler(this));

        EventSubCodeHandlers.Add((Int16)ServerEventName.SkyDungeonPlayStart, new SkyDungeonPlayStartEventHandler(this));
        EventSubCodeHandlers.Add((Int16)ServerEventName.SkyDungeonClear, new SkyDungeonClearEventHandler(this));
        EventSubCodeHandlers.Add((Int16)ServerEventName.SkyDungeonBossBattleStart, new SkyDungeonBossBattleStartEventHandler(this));
        EventSubCodeHandlers.Add((Int16)ServerEventName.SkyDungeonFail, new SkyDungeonFailEventHandler(this));
        EventSubCodeHandlers.Add((Int16)ServerEventName.SkyDungeonExit, new SkyDungeonExitEventHandler(this));

        OnUpdateMonsterCount += UpdateMonsterCount;

        _view.gameUI.SendLog("SkyDungeon", 20);

        _view.gameUI.SetLoadingProgressValue(0.7f);

        _view.gameUI.SendLog("SkyDungeon", 40);

        _view.gameUI.SetLoadingProgressValue(0.8f);

        m_skydungeon = Config.instance.SkyDungeonList.Find(a => a.DungeonId == Config.instance.SelectedPlayCharacter.SkyDungeonId);
        // The party is the one whose InstanceId equals the PartyInstanceId stored in the
        // character's in-dungeon info; its MasterId decides who starts the run.
        MasterId = m_skydungeon.DungeonPartyList.Find(a => a.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId).MasterId;
        // Only the master sends the start command, so other members wait for the play-start event
        // instead of sending their own.
        if (MasterId == PlayerId)
        {
            SendSkyDungeonStart();
        }

        _view.gameUI.SendLog("SkyDungeon", 60);

        // Stores location, dungeon id and difficulty (taken from Tradition) so the character's
        // state reflects that it is inside this dungeon.
        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.SkyDungeon;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = Config.instance.SelectedPlayCharacter.SkyDungeonId;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = Config.instance.SelectedPlayCharacter.Tradition;

        // Auto-questing is turned off and the auto-move target is cleared to -1 while in the
        // dungeon.
        Config.instance.SelectedPlayCharacter.AutoQuest = false;
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;

        _view.FollowBackCamera(false);


        _view.gameUI.SendLog("SkyDungeon", 80);


        _view.gameUI.SetLoadingProgressValue(0.9f);

        // Runs last, after the in-dungeon info is filled in, because it finishes the scene change.
        SetPlayers();
    }


    // Gets the instance of this SkyDungeon controller.
    public static new SkyDungeonController Inst
    {
        get { return _instance; }
        set { _instance = value; }
    }

    public string DungeonName
    {
        get { return m_skydungeon.Name; }
    }

    /// <summary>
    /// Set to the number of monsters in the play-start event.
    /// </summary>
    public int RemainMonsterCount
    {
        get;
        set;
    }



    /// <summary>
    /// Spawns every party member. The character's current Fp is first copied into the local
    /// player's member entry, so AddHeroData stores an up-to-date value. The local player is
    /// created with CreatePlayerObject and every other member with CreateUserObject.
    /// </summary>
    private void SetPlayers()
    {
        DungeonParty party = m_skydungeon.DungeonPartyList.Find(a => a.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
        party.MemberList.Find(a => a.accountHeroId == PlayerId).fp = Config.instance.SelectedPlayCharacter.Fp;
        for (int i = 0; i < party.MemberList.Count; i++)
        {
            Debug.Log("SetPlayer :: " + party.MemberList.Count + " :: " + PlayerId + " :: " + party.MemberList[i].accountHeroId);
            AddHeroData(party.MemberList[i]);

            if (party.MemberList[i].accountHeroId == PlayerId)
            {
                CreatePlayerObject(party.MemberList[i]);
            }
            else
            {
                CreateUserObject(party.MemberList[i]);
            }
        }

        _view.gameUI.SendLog("SkyDungeon", 100);

        _view.gameUI.EndSceneChange();
    }

    #region SkyDungeon FSM

    /// <summary>
    ///  스카이던전 입장 커맨드 전송.
    /// </summary>
    public void SendSkyDungeonStart()
    {
        _view.gameUI.SendLog(_view.gameObject.scene.name, 60);

        Debug.Log("Send Enter SkyDungeon :: " + OperationHandlers.Count);

        DateTime time = Config.instance.GameConfig.ServerTime;
        time.AddSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
        time = time.Date;
        SkyDungeonStartCommandBody commandBody = new SkyDungeonStartCommandBody();

        SendGenericCommand(commandBody, ClientCommandName.SkyDungeonStart);
    }

    /// <summary>
    /// 스카이던전 중단 커맨드 전송.
    /// </summary>
    public void SendSkyDungeonAbandon()
    {
        SkyDungeonAbandonCommandBody commandBody = new SkyDungeonAbandonCommandBody();
        // Auto play is stopped before the abandon command goes out.
        FindPlayer().GetComponent<PlayerControl>().StopAuto();
        SendGenericCommand(commandBody, ClientCommandName.SkyDungeonAbandon);
    }

    /// <summary>
    /// 스카이던전 중단 커맨드 핸들러.
    /// </summary>
    /// <param name="body"></param>
    public void ReceiveSkyDungeonAbandonCommand(SkyDungeonAbandonResponseBody body)
    {
        _view.gameUI.UpdateAccountHero(body.myAccountHero);
        _view.gameUI.UpdateDungeonAbandon(body);

        // A continentId of 0 means "Town". Any other value gives "Region_" plus the id formatted
        // with "0#": 5 becomes "Region_05" and 12 becomes "Region_12".
        string scene = body.continentId == 0 ? "Town" : "Region_" + body.continentId.ToString("0#");

        _view.gameUI.StartCoroutine("LoadScene", scene);
    }

    /// <summary>
    /// 스카이던전 플레이 시작 이벤트 핸들러
    /// </summary>
    /// <param name="body"></param>
    public void ReceiveSkyDungeonPlayStart(SEBSkyDungeonPlayStartEventBody body)
    {
        _view.gameUI.UpdateDungeonState((byte)DungeonState.PLAY);

        // The remaining count starts at the number of monsters the server spawned for the play
        // phase.
        RemainMonsterCount = body.monsters.Length;

        for (int i = 0; i < body.monsters.Length; i++)
        {
            CreateMonster(body.monsters[i]);
        }

        _view.gameUI.DungeonStart();
    }

    /// <summary>
    /// Switches the UI to the boss state and records whether auto attack was on. It stops auto
    /// attack and auto battle, then lets the view wait two seconds before DisplayDungeonBoss. The
    /// saved flag travels on to DungeonBossAppears.
    /// </summary>
    public void ReceiveMonstersAddEvent(PDSkyDungeonMonsterInstance[] monsters)
    {
        _view.gameUI.UpdateDungeonState((byte)DungeonState.BOSS);


        bool auto = FindPlayer().playerControl.IsAutoAttack;
        FindPlayer().playerControl.StopAuto();
        FindPlayer().playerControl.m_bAutoBattle = false;

        _view.StartCoroutine(_view.DungeonBossWaitSec(monsters, auto));
    }

    /// <summary>
    /// 스카이던전 클리어 이벤트 핸들러 
    /// </summary>
    /// <param name="body"></param>
    public void ReceiveSkyDungeonClearEvent(SEBSkyDungeonClearEventBody body)
    {
        _view.gameUI.UpdateDungeonState((byte)DungeonState.END);

        // Dead heroes are revived at full MaxHp before the result is shown.
        foreach (KeyValuePair<int, CPlayerObject> pair in HeroManager)
        {
            CPlayerObject hero = pair.Value;

            if (hero.Dead == true)
            {
                hero.ReviveHero(hero.AccountHeroData.MaxHp);
            }
        }

        // The camera focuses on the local hero using the value 3.0.
        _view.cameraControl.FocusAction(HeroManager[PlayerId].transform, 3.0f);

        // Requires m_objBoss to have been set by DisplayDungeonBoss.
        CMonsterObject boss = m_objBoss.GetComponent<CMonsterObject>();
        boss.PlayDeadSound();

        _view.gameUI.UpdateInventorySlots(body.changedInventorySlots, null, true);

        // When rewards were sent by mail, a centered toast tells the player.
        if (body.mailSended == true)
        {
            _view.gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A07_TXT_122"]), 1, ToastPosition.Center);
        }

        _view.gameUI.DisplayDungeonClear(body);
        _view.gameUI.CloseDeadPopup();
        UpdateCharacter(body.accountHero);
        HeroManager[PlayerId].playerControl.StopAuto();
    }

    /// <summary>
    /// 실패 이벤트 핸들러
    /// </summary>
    /// <param name="body"></param>
    public void ReceiveSkyDungeonFailEvent(SEBSkyDungeonFailEventBody body)
    {
        // As on clear, dead heroes are revived at MaxHp before the failure result is displayed.
        foreach (KeyValuePair<int, CPlayerObject> pair in HeroManager)
        {
            CPlayerObject hero = pair.Value;

            if (hero.Dead == true)
            {
                hero.ReviveHero(hero.AccountHeroData.MaxHp);
            }
        }

        _view.gameUI.DisplayDungeonFail(body);

        UpdateCharacter(body.accountHero);
        HeroManager[PlayerId].playerControl.StopAuto();
    }

    /// <summary>
    /// 스카이던전 종료 이벤트 핸들러
    /// </summary>
    /// <param name="body"></param>
    public void ReceiveSkyDungeonExitEvent(SEBSkyDungeonExitEventBody body)
    {
        string scene = body.continentId == 0 ? "Town" : "Region_" + body.continentId.ToString("0#");
        string type = body.continentId == 0 ? "Town" : "Region";
    }


    /// <summary>
    /// Registers Mob data for each monster that has none, then spawns it. After the loop, m_objBoss
    /// and the boss name come from the last element of the array. With an empty array, m_objBoss
    /// keeps its earlier value.
    /// </summary>
    public void DisplayDungeonBoss(PDSkyDungeonMonsterInstance[] monsters, bool bAuto)
    {
        Debug.Log ("Create Start");
        string strBossName = null;
        for (int i = 0; i < monsters.Length; i++)
        {
            if (!MonsterDataManager.ContainsKey(monsters[i].instanceId))
            {
                MonsterDataManager.Add(monsters[i].instanceId, new Mob(monsters[i]));
            }

            CreateMonster(monsters[i]);
            Debug.Log ("Create Finish");

            m_objBoss = MonsterManager[monsters[i].instanceId].gameObject;
            strBossName = MonsterManager[monsters[i].instanceId].MobData.Name;
        }

        _view.DungeonBossAppears(m_objBoss.transform, FindPlayer().playerControl, DungeonName, strBossName, bAuto);
    }

    /// <summary>
    /// 스카이던전 탈출 커맨드 함수
    /// </summary>
    public void SendDungeonExit()
    {
        SkyDungeonExitCommandBody commandBody = new SkyDungeonExitCommandBody();
        SendGenericCommand(commandBody, ClientCommandName.SkyDungeonExit);
    }
    /// <summary>
    /// Makes sure a Mob entry exists for the instance id before base.CreateMonster runs; the result
    /// is always true.
    /// </summary>
    public bool CreateMonster(PDMonsterInstance monster)
    {
        if (!MonsterDataManager.ContainsKey(monster.instanceId))
        {
            MonsterDataManager.Add(monster.instanceId, new Mob(monster));
        }

        base.CreateMonster(monster);

        return true;
    }
    

    #endregion


    public void ResponseError(int nRetrunCode)
    {
        // Only return code 104 produces a toast; every other code is ignored here.
        if (nRetrunCode == 104)
        {
            _view.gameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_162"], 0, ToastPosition.Center);
        }
    }

    public void SetFP()
    {
        _view.gameUI.SetFP();
    }
    #region UI Method

    /// <summary>
    /// Subscribed to OnUpdateMonsterCount in the constructor and forwards each new count to the
    /// dungeon UI.
    /// </summary>
    private void UpdateMonsterCount(int nMonsterCount)
    {
        _view.gameUI.UpdateDungeonMonsterCount(nMonsterCount);
    }
    #endregion
}
