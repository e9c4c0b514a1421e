/*
 * Runs the exp dungeon session on top of InGameController. The constructor registers the operation
 * and event handlers, makes this the static instance, sends the enter command at once and writes
 * the dungeon location into the selected character's state. The handlers then call back into the
 * Receive methods to spawn heroes and wave monsters, settle a clear or a fail by first reviving
 * dead heroes, and load the next scene on exit. It also sends the exit and abandon events and
 * passes monster count changes to the UI.
 */
using System.Collections.Generic;
using UnityEngine;
using ClientCommon;
using PDInventorySlot = ClientCommon.PacketData.PDInventorySlot;
using ClientCommon.CommandBody;
using ClientCommon.ClientEventBody;
using ClientCommon.ServerEventBody;
using ClientCommon.PacketData;
using System;

public class ExpDungeonController : InGameController
{
    private ExpDungeonView _view;
    /// <summary>
    /// Set in the constructor, so each new controller replaces the previous instance.
    /// </summary>
    private static ExpDungeonController _instance = null;

    private GameObject m_objBoss;

    public ExpDungeonController(View controlledView, byte subOperationCode = 1)
        : base(controlledView, subOperationCode)
    {
        _view = (ExpDungeonView)controlledView;
        _location = PlayerLocation.ExpDungeon;

        ResetInstanceController();

        ExpDungeonController._instance = this;

        // Handlers are registered before SendEnterDungeon below, so the reply to the enter command
        // finds its handler.
        OperationHandlers.Add((short)ClientCommandName.EnterExpDungeon, new EnterExpDungeonHandler(this));
        OperationHandlers.Add((short)ClientCommandName.SetMonsterOwnership, new SetMonsterExpDungeonOwnershipHandler(this));
        EventSubCodeHandlers.Add((short)ServerEventName.ExpDungeonWaveStart, new ExpDungeonBossBattleStartEventHandler(this));
        EventSubCodeHandlers.Add((short)ServerEventName.ExpDungeonClear, new ExpDungeonClearEventHandler(this));
        EventSubCodeHandlers.Add((short)ServerEventName.ExpDungeonFail, new ExpDungeonFailEventHandler(this));
        EventSubCodeHandlers.Add((short)ServerEventName.ExpDungeonExit, new ExpDungeonExitEventHandler(this));

        SendEnterDungeon();

        // Local dungeon state is written right after the send, without waiting for the server's
        // reply.
        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.ExpDungeon;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = Config.instance.SelectedPlayCharacter.Tradition;
        Config.instance.SelectedPlayCharacter.AutoQuest = false;
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;

        _view.FollowBackCamera(false);

        // Sends monster count updates from the base controller to the dungeon UI.
        OnUpdateMonsterCount += new UpdateMonsterCountEvent(UpdateMonsterCount);
    }

    public static ExpDungeonController Inst
    {
        set { _instance = value; }
        get { return _instance; }
    }



    void Init()
    {
    }

    void UpdateMonsterCount(int nMonsterCount)
    {
        _view.gameUI.UpdateDungeonMonsterCount(nMonsterCount);
    }

    void SendEnterDungeon()
    {
        Debug.Log("Send Enter Dungeon :: " + OperationHandlers.Count);
        CommandBody.ExpDungeonPlayCommandBody body = new ExpDungeonPlayCommandBody();

        SendGenericCommand(body, ClientCommandName.EnterExpDungeon, true, false);
    }

    public void SendExitDungeon()
    {
    }

    public void SendExpDungeonExitEvent()
    {
        ClientEventBody.CEBExpDungeonExitEventBody body = new ClientEventBody.CEBExpDungeonExitEventBody();
        SendGenericEvent(body, ClientEventName.ExpDungeonExit, true, false);
    }

    public void SendExpDungeonAbandonEvent()
    {
        ClientEventBody.CEBExpDungeonAbandonEventBody body = new ClientEventBody.CEBExpDungeonAbandonEventBody();
        // Auto play on the local player is stopped before the abandon event is sent.
        FindPlayer().GetComponent<PlayerControl>().StopAuto(false);
        SendGenericEvent(body, ClientEventName.ExpDungeonAbandon, true, false);
    }

    public void retryDungeon()
    {
        _view.gameUI.StartCoroutine("LoadScene", "a01_pvp_01");
    }

    public override void ReceiveEnterPlayer(PDAccountHero myAccountHero, PDAccountHero[] accountHeroes, PDMonsterInstance[] monsters = null, PDDropObject[] dropObjects = null)
    {
        // Heroes are spawned by the base first, and the assignment UI is refreshed after that.
        base.ReceiveEnterPlayer(myAccountHero, accountHeroes, monsters, dropObjects);
        _view.gameUI.UpdateAssignmentButton();
        _view.gameUI.UpdateAssignSet(false);
    }

    /// <summary>
    /// Revives every dead hero to MaxHp, focuses the camera on the local hero for 3, removes the
    /// boss, starts the view's clear coroutine, applies the updated hero data and stops auto play.
    /// </summary>
    public void ReceiveClearDungeonEvent(SEBExpDungeonClearEventBody expDungeonClearEventBody)
    {
        foreach (KeyValuePair<int, CPlayerObject> item in HeroManager)
        {
            CPlayerObject player = item.Value;

            if (player.Dead == true)
            {
                player.ReviveHero(player.AccountHeroData.MaxHp);
            }
        }

        _view.cameraControl.FocusAction(HeroManager[PlayerId].transform, 3);

        GameObject.Destroy(m_objBoss);
        // Started by method name, so the string must match the DungeonClear coroutine in
        // ExpDungeonView.
        _view.StartCoroutine("DungeonClear", expDungeonClearEventBody);
        UpdateCharacter(expDungeonClearEventBody.accountHero, false);

        HeroManager[PlayerId].playerControl.StopAuto(false);
    }

    /// <summary>
    /// Uses the same revive pass as a clear, then shows the fail result, applies the updated hero
    /// data and stops auto play.
    /// </summary>
    public void ReceiveFailDungeonEvent(SEBExpDungeonFailEventBody expDungeonFailEventBody)
    {
        foreach (KeyValuePair<int, CPlayerObject> item in HeroManager)
        {
            CPlayerObject player = item.Value;

            if (player.Dead == true)
            {
                player.ReviveHero(player.AccountHeroData.MaxHp);
            }
        }

        _view.gameUI.DisplayDungeonFail(expDungeonFailEventBody, false, 0f);
        UpdateCharacter(expDungeonFailEventBody.accountHero, false);

        HeroManager[PlayerId].playerControl.StopAuto(false);
    }

    public void ReceiveExitDungeonEvent(SEBExpDungeonExitEventBody body)
    {
        // Continent 0 loads "Town"; any other id loads "Region_" plus the id in format "0#", so 3
        // gives Region_03 and 12 gives Region_12.
        string sceneName = body.continentId == 0 ? "Town" : string.Concat("Region_", body.continentId.ToString("0#"));
        _view.gameUI.StartCoroutine("LoadScene", sceneName);
    }

    /// <summary>
    /// Shows the wave number, sets the monster count to this wave's size, and caches a Mob for each
    /// new instance id, so a repeated id keeps its first entry; a monster object is created for
    /// every entry, repeats included.
    /// </summary>
    public void ReceiveMonstersAddEvent(int nWave, PDExpDungeonMonsterInstance[] monsters)
    {
        _view.gameUI.UpdateDungeonWaveCount(nWave);
        _view.gameUI.UpdateDungeonMonsterCount(monsters.Length);
        for (int i = 0; i < monsters.Length; i++)
        {
            if (MonsterDataManager.ContainsKey(monsters[i].instanceId) == false)
                MonsterDataManager.Add(monsters[i].instanceId, new Mob(monsters[i]));

            CreateMonster(monsters[i]);
        }
    }
}
