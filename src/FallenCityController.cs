/*
 * Runs a fallen city party dungeon on the client. Construction does all setup in a fixed order: it
 * registers command and event handlers, reports loading progress, finds the party master, lets
 * only the master ask the server to start, records the player's dungeon state and spawns every
 * party member. After that, server events drive the run: play start spawns monsters and opens
 * barriers, clear and fail revive the fallen and show results, and each monster death is checked
 * against the boss tables before the base removes it.
 */
using System;
using System.Collections.Generic;
using ClientCommon;
using UnityEngine;

public class FallenCityController : PartyDungeonController
{
    /// <summary>
    /// The view given to the constructor, cast once. The constructor throws if that view is not a
    /// FallenCityView.
    /// </summary>
    FallenCityView _view;
    /// <summary>
    /// The most recently constructed controller, exposed through Inst. Each new fallen city
    /// controller replaces it.
    /// </summary>
    static FallenCityController _instance;
    /// <summary>
    /// Cached from Config before SetPlayers runs, because SetPlayers reads the party list through
    /// this field.
    /// </summary>
    private FallenCity m_fallencity;
    /// <summary>
    /// Reset to 0 each time play starts.
    /// </summary>
    private int m_nBossState;

    public FallenCityController(View controlledView, byte subOperationCode = 1)
        : base(controlledView, subOperationCode)
    {
        _view = (FallenCityView)controlledView;
        _location = PlayerLocation.FallenCity;

        ResetInstanceController();

        _view.gameUI.SendLog("FallenCity", 0);
        // Loading progress climbs from 0.6 to 0.9 through the constructor, and SetPlayers logs the
        // final step of 100 before ending the scene change.
        _view.gameUI.SetLoadingProgressValue(0.6f);
        // Inst is set before the handlers and SetPlayers run, so code reached from them can
        // already find this controller.
        _instance = this;
        // Commands are keyed by command name and server events by their event sub-code, so each
        // reply or event reaches the handler registered for it here.
        OperationHandlers.Add((short)ClientCommandName.CLIENT_COMMAND_FALLENCITY_START, new FallenCityStartHandler(this));
        OperationHandlers.Add((short)ClientCommandName.CLIENT_COMMAND_FALLENCITY_ABANDON, new FallenCityAbandonHandler(this));
        OperationHandlers.Add((short)ClientCommandName.CLIENT_COMMAND_SET_MONSTER_OWNERSHIP, new SetMonsterOwnershipHandler(this));

        EventSubCodeHandlers.Add((short)ClientEvent.CLIENT_EVENT_SERVER_EVENTCODE_FALLENCITY_PLAY_START, new FallenCityPlayStartEventHandler(this));
        EventSubCodeHandlers.Add((short)ClientEvent.CLIENT_EVENT_SERVER_EVENTCODE_FALLENCITY_CLEAR, new FallenCityClearEventHandler(this));
        EventSubCodeHandlers.Add((short)ClientEvent.CLIENT_EVENT_SERVER_EVENTCODE_FALLENCITY_FAIL, new FallenCityFailEventHandler(this));
        EventSubCodeHandlers.Add((short)ClientEvent.CLIENT_EVENT_SERVER_EVENTCODE_FALLENCITY_EXIT, new FallenCityExitEventHandler(this));

        _view.gameUI.SendLog("FallenCity", 20);
        _view.gameUI.SetLoadingProgressValue(0.7f);
        // The party whose instance id matches the player's PartyInstanceId must be in the list.
        // Otherwise Find returns null and reading MasterId throws.
        MasterId = Config.instance.FallenCity.DungeonPartyList.Find(match => match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId).MasterId;
        _view.gameUI.SendLog("FallenCity", 40);
        _view.gameUI.SetLoadingProgressValue(0.8f);
        // Only the party master sends the start command, so the party issues one start request
        // instead of one per member.
        if (MasterId == PlayerId)
        {
            SendFallenCityStart();
        }

        // This must be assigned before SetPlayers at the end of the constructor, which
        // dereferences it.
        m_fallencity = Config.instance.FallenCity;

        _view.gameUI.SendLog("FallenCity", 60);
        // Records the location, dungeon id 1 and a difficulty taken from the character's
        // Tradition. It also turns auto quest off and sets the auto-move continent to -1.
        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.FallenCity;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = Config.instance.SelectedPlayCharacter.Tradition;
        Config.instance.SelectedPlayCharacter.AutoQuest = false;
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;
        _view.FollowBackCamera(false);
        _view.gameUI.SendLog("FallenCity", 80);
        _view.gameUI.SetLoadingProgressValue(0.9f);
        SetPlayers();
    }

    public static FallenCityController Inst
    {
        get { return _instance; }
        set { _instance = value; }

    }

    /// <summary>
    /// Adds hero data for every party member, then creates the local player object for the member
    /// whose id equals PlayerId and a remote user object for each other member. For example, a
    /// three-member party yields one player object and two user objects.
    /// </summary>
    void SetPlayers()
    {
        // The same party lookup as in the constructor, with the same requirement that the party is
        // present.
        var party = m_fallencity.DungeonPartyList.Find(match => match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);

        for (int i = 0; i < party.MemberList.Count; i++)
        {
            Debug.Log("SetPlayer :: " + party.MemberList.Count + " :: " + PlayerId + " :: " + party.MemberList[i].accountHeroId);
            // Add AccountHeroData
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
        _view.gameUI.SendLog("FallenCity", 100);

        // The scene change ends only after every member has been spawned.
        _view.gameUI.EndSceneChange();
    }

    /// <summary>
    /// Sends an empty start command through the generic sender. The reply is routed to the
    /// FallenCityStartHandler registered in the constructor.
    /// </summary>
    public void SendFallenCityStart()
    {
        Debug.Log("Send Enter PartyDungeon :: " + OperationHandlers.Count);
        DateTime curTime = Config.instance.GameConfig.ServerTime;
        curTime.AddSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
        curTime = curTime.Date;

        var body = new CommandBody.FallenCityStartCommandBody { };

        SendGenericCommand(body, ClientCommandName.CLIENT_COMMAND_FALLENCITY_START);
    }

    public void SendFallenCityAbandon()
    {
        var body = new CommandBody.FallenCityAbandonCommandBody { };
        // The local player's auto play is stopped before the abandon command goes out. FindPlayer
        // must return an object that carries a PlayerControl.
        FindPlayer().GetComponent<PlayerControl>().StopAuto(false);

        SendGenericCommand(body, ClientCommandName.CLIENT_COMMAND_FALLENCITY_ABANDON);
    }

    public void SendFallenCityExit()
    {
        var body = new CommandBody.FallenCityExitCommandBody { };

        SendGenericCommand(body, ClientCommandName.CLIENT_COMMAND_FALLENCITY_EXIT);
    }

    /// <summary>
    /// Refreshes the hero and the abandon result in the UI before leaving. The destination is Town
    /// for continentId 0 and Region_NN otherwise, so continentId 5 loads Region_05.
    /// </summary>
    public void ReceiveFallenCityAbandonCommand(CommandBody.FallenCityAbandonResponseBody body)
    {
        _view.gameUI.UpdateAccountHero(body.myAccountHero);
        _view.gameUI.UpdateDungeonAbandon(body);
        string sceneName = body.continentId == 0 ? "Town" : ("Region_" + body.continentId.ToString("0#"));
        _view.gameUI.StartCoroutine("LoadScene", (System.Object)sceneName);
    }

    /// <summary>
    /// Picks the destination the same way as the abandon reply, but loads the scene without any UI
    /// update.
    /// </summary>
    public void ReceiveFallenCityExitCommand(CommandBody.FallenCityExitResponseBody body)
    {
        string sceneName = body.continentId == 0 ? "Town" : ("Region_" + body.continentId.ToString("0#"));
        _view.gameUI.StartCoroutine("LoadScene", (System.Object)sceneName);
    }

    /// <summary>
    /// For every configured monster, a Mob is registered under its instance id before its scene
    /// object is created, so the data entry exists when the object appears.
    /// </summary>
    public void ReceiveFallenCityPlayStart()
    {
        for (int i = 0; i < Config.instance.FallenCity.MonsterList.Count; i++)
        {
            MonsterDataManager.Add(Config.instance.FallenCity.MonsterList[i].instanceId, new Mob(Config.instance.FallenCity.MonsterList[i]));
            CreateMonster(Config.instance.FallenCity.MonsterList[i]);
        }

        // GameObject.Find only finds active objects. Each of these barrier objects must be present
        // and active when play starts, or SetActive is called on null and throws.
        GameObject stonObject = GameObject.Find("tr_FX_heneycomb_01_wide");
        stonObject.SetActive(false);
        stonObject = GameObject.Find("Noway_00");
        stonObject.SetActive(false);
        stonObject = GameObject.Find("Noway_01");
        stonObject.SetActive(false);
        stonObject = GameObject.Find("Noway_02");
        stonObject.SetActive(false);
        stonObject = GameObject.Find("Noway_03");
        stonObject.SetActive(false);
        stonObject = GameObject.Find("Noway_05");
        stonObject.SetActive(false);
        m_nBossState = 0;

        // The dungeon UI starts only after the monsters are spawned and the barriers are opened.
        _view.gameUI.DungeonStart();
    }

    /// <summary>
    /// Revives every dead hero at max HP, then focuses the camera on the local hero for 3 and shows
    /// the clear result. It also closes the death popup, applies the server's hero data and stops
    /// auto play.
    /// </summary>
    public void ReceiveFallenCityClearEvent(ServerEventBody.SEBFallenCityClearEventBody body)
    {
        foreach (KeyValuePair<int, CPlayerObject> pair in HeroManager)
        {
            CPlayerObject cPlayerObject = pair.Value;
            if (cPlayerObject.Dead)
            {
                cPlayerObject.ReviveHero(cPlayerObject.AccountHeroData.MaxHp);
            }
        }

        // HeroManager must hold an entry for PlayerId, or the indexer throws here and at the
        // auto-play stop below.
        _view.cameraControl.FocusAction(HeroManager[PlayerId].transform, 3);
        _view.gameUI.DisplayDungeonClear(body, false);
        _view.gameUI.CloseDeadPopup();

        UpdateCharacter(body.accountHero, false);
        HeroManager[PlayerId].playerControl.StopAuto(false);
    }

    /// <summary>
    /// Matches the clear path (revive the dead, show the result, apply hero data, stop auto play),
    /// but without the camera focus or closing the death popup.
    /// </summary>
    public void ReceiveFallenCityFailEvent(ServerEventBody.SEBFallenCityFailEventBody body)
    {
        foreach (KeyValuePair<int, CPlayerObject> pair in HeroManager)
        {
            CPlayerObject cPlayerObject = pair.Value;
            if (cPlayerObject.Dead)
            {
                cPlayerObject.ReviveHero(cPlayerObject.AccountHeroData.MaxHp);
            }
        }

        _view.gameUI.DisplayDungeonFail(body, false);
        UpdateCharacter(body.accountHero, false);
        HeroManager[PlayerId].playerControl.StopAuto(false);
    }

    public void ReceiveFallenCityExitEvent(ServerEventBody.SEBFallenCityExitEventBody body)
    {
        string sceneName = body.continentId == 0 ? "Town" : ("Region_" + body.continentId.ToString("0#"));
        string zoneType = body.continentId == 0 ? "Town" : "Region";
    }

    /// <summary>
    /// The boss checks need the MonsterManager entry for lnInstanceId, so they run before the base
    /// call at the end, which every path reaches.
    /// </summary>
    public override void RemoveMonsterManger(int nKillerID, long lnInstanceId)
    {
        int nMonsterId = MonsterManager[lnInstanceId].MobData.MonsterId;

        // The checks run in order and only the first match acts. The two required monsters update
        // kill slot 0 or 1, the two hidden bosses announce their killer and set a clear state, and
        // the main boss sets BossDead. The hidden boss list must hold at least two entries.
        if (Config.instance.FallenCity.FallenCityHiddenBossMonsterList[0].RequiredMonsterId == nMonsterId)
        {
            _view.gameUI.UpdateKilledMonster(0);
        }
        else if (Config.instance.FallenCity.FallenCityHiddenBossMonsterList[1].RequiredMonsterId == nMonsterId)
        {
            _view.gameUI.UpdateKilledMonster(1);
        }
        else if (Config.instance.FallenCity.FallenCityHiddenBossMonsterList[0].MonsterId == nMonsterId)
        {
            DungeonParty party = Config.instance.FallenCity.DungeonPartyList.Find(match => match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
            // The killer must be a member of the player's party. Otherwise Find returns null and
            // reading name throws.
            string nickName = party.MemberList.Find(match => match.accountHeroId == nKillerID).name;
            string monsterName = MonsterManager[lnInstanceId].MobData.Name;
            // The localized template receives the killer's name as the first argument and the
            // monster's name as the second.
            string message = string.Format(Config.instance.Dic["A28_TXT_129"], nickName, monsterName);
            _view.gameUI.DisplayToastMessage(message, 0, ToastPosition.Center);
            _view.gameUI.UpdateDungeonState((int)FallenCityRate.Fenrir_ClearValue);
        }
        else if (Config.instance.FallenCity.FallenCityHiddenBossMonsterList[1].MonsterId == nMonsterId)
        {
            DungeonParty party = Config.instance.FallenCity.DungeonPartyList.Find(match => match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
            string nickName = party.MemberList.Find(match => match.accountHeroId == nKillerID).name;
            string monsterName = MonsterManager[lnInstanceId].MobData.Name;
            string message = string.Format(Config.instance.Dic["A28_TXT_129"], nickName, monsterName);
            _view.gameUI.DisplayToastMessage(message, 0, ToastPosition.Center);
            _view.gameUI.UpdateDungeonState((int)FallenCityRate.Garm_ClearValue);
        }
        else if (Config.instance.FallenCity.BossMonsterId == nMonsterId)
        {
            _view.gameUI.UpdateDungeonState((int)FallenCityRate.BossDead);
        }
        base.RemoveMonsterManger(nKillerID, lnInstanceId);
    }
}
