/*
 * Runs the client side of the cursed dock party dungeon. The constructor registers
 * command-response and server-event handlers and publishes the instance as the static Inst. It
 * then has the party master's client send the start command, records MasterId and creates a hero
 * object for each party member. After that, server events drive the run. Battle start spawns
 * monsters and halts the NPC, and NPC move events reposition it on the other clients. Hit events
 * refresh its HP and HUD text, while clear, fail, abandon and exit responses show results or load
 * another scene. MasterId decides which client walks the NPC and owns the monsters.
 */
using System;
using System.Linq;
using ClientCommon.PacketData;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using ClientCommon.ServerEventBody;
using UnityEngine;

public class CursedDockController : PartyDungeonController
{
    private CursedDockView _view;
    private static CursedDockController _instance;

    private CursedDock m_cursedDock;
	public CursedDockController(View controlledView, byte subOperationCode = 1)
        : base(controlledView, subOperationCode)
	{
		_view = (CursedDockView)controlledView;

        _location = PlayerLocation.CursedDock;
        ResetInstanceController();
        _view.gameUI.SendLog("CursedDock", (int)LOG_STATE.LOAD_START);
        _view.gameUI.SetLoadingProgressValue(0.6f);
		// Inst is published here; the NPC and monster components reach the controller through it.
		_instance = this;
        OperationHandlers.Add((short)ClientCommandName.CursedDockAbandon, new CursedDockAbandonHandler(this));
        OperationHandlers.Add((short)ClientCommandName.CursedDockStart, new CursedDockStartHandler(this));
        OperationHandlers.Add((short)ClientCommandName.SetMonsterCursedDockOwnership, new SetMonsterCursedDockOwnershipHandler(this));
        OperationHandlers.Add((short)ClientCommandName.CLIENT_COMMAND_HERO_ENTER, new EnterCursedDockHandler(this));
        OperationHandlers.Add((short)ClientCommandName.CLIENT_COMMAND_HERO_EXIT, new ExitCursedDockHandler(this));
        EventSubCodeHandlers.Add((short)ServerEventName.CursedDockNpcMoveEvent, new CursedDockNpcMoveEventHandler(this));        
        EventSubCodeHandlers.Add((short)ServerEventName.CursedDockBattleStartEvent, new CursedDockBattleStartEventHandler(this));
        EventSubCodeHandlers.Add((short)ServerEventName.CursedDockNpcHitEvent, new CursedDockNpcHitEventHandler(this));
		EventSubCodeHandlers.Add((short)ServerEventName.CursedDockClearEvent, new CursedDockClearEventHandler(this));
		EventSubCodeHandlers.Add((short)ServerEventName.CursedDockExitEvent, new CursedDockExitEventHandler(this));
        EventSubCodeHandlers.Add((short)ServerEventName.CursedDockFailEvent, new CursedDockFailEventHandler(this));
        EventSubCodeHandlers.Add((short)ServerEventName.CursedDockPlayStartEvent, new CursedDockPlayStartEventHandler(this));
        
        _view.gameUI.SendLog("CursedDock", (int)LOG_STATE.BEFORE_ON_OPENVIEW);
        _view.gameUI.SetLoadingProgressValue(0.7f);
		m_cursedDock = Config.instance.CursedDock;
        _view.gameUI.SendLog("CursedDock", (int)LOG_STATE.LOAD_END);

        DungeonParty party = Config.instance.CursedDock.CursedDockDungeonParty.Find(a => a.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
        // Only the party master's client asks the server to start the dungeon.
        if (party.MasterId == this.PlayerId)
        {
            SendCursedDockStart();
        }
        _view.gameUI.SendLog("CursedDock", (int)LOG_STATE.LOAD_OBJECT_OR_DATA_DONE);
        _view.gameUI.SetLoadingProgressValue(0.8f);

        // The NPC is looked up once, and every later NPC call goes through this reference.
        cursedDockNpc = GameObject.FindObjectOfType<CCursedDockNpcControl>();

        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.CursedDock;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = 0;

        Config.instance.SelectedPlayCharacter.AutoQuest = false;
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;
        _view.FollowBackCamera(false);

        // MasterId decides which client drives the NPC and owns the monsters.
        MasterId = Config.instance.CursedDock.CursedDockDungeonParty.Find(a => a.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId).MasterId;

        _view.gameUI.SendLog("CursedDock", (int)LOG_STATE.BEFORE_ON_CREATE);
        _view.gameUI.SetLoadingProgressValue(0.9f);
        SetPlayers();

	    _view.gameUI.UpdateAssignmentButton();
	}
    
    public static CursedDockController Inst
    {
        get { return _instance; }
        set { _instance = value; }
    }

    private void SetPlayers()
    {
        DungeonParty party = m_cursedDock.CursedDockDungeonParty.Find(a => a.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);

        // Every member's data is registered. The local player's entry gets the controllable player
        // object and the rest get user objects.
        for (int nIndex = 0; nIndex < party.MemberList.Count; nIndex++)
        {
            Debug.Log("SetPlayer :: " + party.MemberList.Count + " :: " + PlayerId + " :: " + party.MemberList[nIndex].accountHeroId);
            AddHeroData(party.MemberList[nIndex]);

            if (party.MemberList[nIndex].accountHeroId == PlayerId)
            {
                CreatePlayerObject(party.MemberList[nIndex]);
            }
            else
            {
                CreateUserObject(party.MemberList[nIndex]);
            }
        }
        _view.gameUI.SendLog("CursedDock", (int)LOG_STATE.LOAD_DONE);
        _view.gameUI.EndSceneChange();
    }

    public void SendCursedDockNpcMoveEvent(Vector3 position, float rotationY)
    {
        ClientCommon.ClientEventBody.CEBCursedDockNpcMoveEventBody body = new ClientCommon.ClientEventBody.CEBCursedDockNpcMoveEventBody();
        // The height sent is always 2.81; only x and z come from the NPC's position, and the
        // rotation passes through unchanged.
        body.position = new ClientCommon.PacketData.PDVector3(position.x, 2.81f, position.z);
        body.rotationY = rotationY;
        SendGenericEvent(body, ClientEventName.CursedDockNpcMoveEvent, true, false);
    }

    public void SendCursedDockStart()
    {
        Debug.Log("Send Enter PartyDungeon :: " + OperationHandlers.Count);
        ClientCommon.CommandBody.CursedDockStartCommandBody body = new ClientCommon.CommandBody.CursedDockStartCommandBody();

        SendGenericCommand(body, ClientCommandName.CursedDockStart, true, false);
    }

    public void SendCursedDockAbandon()
    {
        CursedDockAbandonCommandBody body = new CursedDockAbandonCommandBody();
        // Auto play is stopped before the abandon command goes out.
        FindPlayer().GetComponent<PlayerControl>().StopAuto();
        SendGenericCommand(body, ClientCommandName.CursedDockAbandon, true, false);
    }

    public void SendCursedDockExit()
    {
        CursedDockExitCommandBody body = new CursedDockExitCommandBody();
        SendGenericCommand(body, ClientCommandName.CursedDockExit, true, false);
    }

    public void ReceiveCursedDockNpcMove(ClientCommon.ServerEventBody.SEBCursedDockNpcMoveEventBody body)
    {
        // Fed by the server's NPC move event. The full received position, y included, becomes the
        // NPC's walk target.
        Vector3 pos = new Vector3(body.position.x, body.position.y, body.position.z);
        cursedDockNpc.UpdatePosition(pos, body.rotationY);
    }


    public void ReceiveCursedDockBattleStart(ClientCommon.ServerEventBody.SEBCursedDockBattleStartEventBody body)
    {

        for (int nIndex = 0; nIndex < body.monsters.Length; nIndex++)
        {
            // For each monster, its data is registered, its object is created, and SetMasterId is
            // called so that only the master's client takes ownership. The cast assumes
            // CreateMonster produced a CCursedDockMonsterObject.
            Mob mob = new Mob(body.monsters[nIndex]);
            MonsterDataManager.Add(body.monsters[nIndex].instanceId, mob);

            CreateMonster(body.monsters[nIndex]);
            ((CCursedDockMonsterObject)MonsterManager[body.monsters[nIndex].instanceId]).SetMasterId(this.MasterId);
        }
        _view.gameUI.UpdateDungeonMonsterCount(body.monsters.Length);
        // The master's client halts the NPC into Wait, which resumes once the monsters are gone.
        // Other clients only advance their waypoint index, since their NPC follows server move
        // events.
        if(this.MasterId == this.PlayerId)
        {
            cursedDockNpc.StopMove();
        }
        else
        {
            cursedDockNpc.NowWayPointIdx++;
        }
    }

    public void ReceiveNpcDamageEvent(ClientCommon.ServerEventBody.SEBCursedDockNpcHitEventBody body)
    {
        // HP becomes a whole percent of MaxHp, truncated: 750 of 1000 gives 75, and 999 of 1000
        // gives 99.
        float hp = ((float)body.hp / (float)Config.instance.CursedDock.CursedDockNpc.MaxHp) * 100.0f;
        _view.gameUI.UpdateDungeonNPCHP((int)hp);

        // A dodge or zero damage shows EVASION and returns before the hp check below.
        if (body.hitResult.isDodged || body.hitResult.damage == 0)
        {
            Vector3 pos = cursedDockNpc.transform.position;
            _view.gameUI.DisplayHUDText(pos, "EVASION", string.Empty);
            return;
        }
        else
        {
            // A blocked hit shows BLOCK, and then the damage text as well.
            if (body.hitResult.isBlocked)
            {
                Vector3 pos = cursedDockNpc.transform.position;
                _view.gameUI.DisplayHUDText(pos, "BLOCK", string.Empty);
            }

            _view.gameUI.DisplayHUDText(cursedDockNpc.transform.position, body.hitResult.isCritical ? "CRITICAL" : "ATTACK", (body.hitResult.damage).ToString());
            ((InGame)InGameController.Inst.ControlledView).PlayCommonEffect("mflyff_PlayerHitDefault", cursedDockNpc.transform.position + Vector3.up, Quaternion.identity, 3.0f);
        }
        // At zero or less hp the NPC plays its death.
        if(body.hp <= 0)
        {
            cursedDockNpc.AddDamage();
        }
    }

    public void ReceiveCursedDockAbandonCommand(CursedDockAbandonResponseBody body)
    {
        _view.gameUI.UpdateDungeonAbandon(body);

        // Continent 0 loads the Town scene. Other continents load Region_ with at least two
        // digits, so 5 gives Region_05 and 12 gives Region_12.
        string continentName = body.continentId == 0 ? "Town" : "Region_" + body.continentId.ToString("0#");
        _view.gameUI.StartCoroutine("LoadScene", continentName);
    }

    public void ReceiveCursedDockExitCommand(CursedDockExitResponseBody body)
    {
        // Auto quest is switched back on when the main quest's target continent id is -10.
        if (Config.instance.SelectedPlayCharacter.MainQuest != null && Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId == -10)
        {
            Config.instance.SelectedPlayCharacter.AutoQuest = true; 
        }

        string continentName = body.continentId == 0 ? "Town" : "Region_" + body.continentId.ToString("0#");
        _view.gameUI.StartCoroutine("LoadScene", continentName);
    }

    public void ReceiveCursedDockStart()
    {
        // The start command's response loads the CursedDock scene through the view.
        _view.StartCoroutine("LoadScene", "CursedDock");
    }

    public void ReceiveCursedDockPlayStartEvent()
    {
        // The NPC starts only if the player is still in the dungeon. StartMove itself ignores the
        // call on non-master clients.
        if(Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.CursedDock)
        {
            cursedDockNpc.StartMove();
        }
    }

    public void ReceiveCursedDockClearEvent(ClientCommon.ServerEventBody.SEBCursedDockClearEventBody body)
    {
        // The camera focuses on the local hero for 3 s while the view runs DungeonClear. Hero data
        // is then refreshed from the body and auto play is stopped.
        _view.cameraControl.FocusAction(HeroManager[this.PlayerId].transform, 3.0f);
        _view.StartCoroutine("DungeonClear", body);
        _view.gameUI.CloseDeadPopup();

        this.UpdateCharacter(body.accountHero);
        HeroManager[this.PlayerId].playerControl.StopAuto();
    }

    public void ReceiveCursedDockFailEvent(ClientCommon.ServerEventBody.SEBCursedDockFailEventBody body)
    {
        // Shows the fail screen and stops auto play.
        _view.gameUI.DisplayDungeonFail(body);
        HeroManager[this.PlayerId].playerControl.StopAuto();
    }

    public void ReceiveCursedDockExitEvent(ClientCommon.ServerEventBody.SEBCursedDockExitEventBody body)
    {
    }

    /// <summary>
    /// Every live monster is told the new master, so the new master's client claims ownership of
    /// each.
    /// </summary>
    public void ChangeMasterId(int nMasterId)
    {
        this.MasterId = nMasterId;
        if(MonsterManager.Count != 0)
        {
            foreach(var item in MonsterManager)
            {
                ((CCursedDockMonsterObject)item.Value).SetMasterId(nMasterId);
            }
        }
    }

    public CPlayerObject FindPlayerObject(int nHeroId)
    {
        CPlayerObject temp;
        temp = HeroManager[nHeroId];
        return temp;
    }

    /// <summary>
    /// The base creates the monster, and a cursed dock monster type of 2 is then copied onto the
    /// created object. The cast assumes the packet is a PDCursedDockMonsterInstance.
    /// </summary>
    public override bool CreateMonster(ClientCommon.PacketData.PDMonsterInstance monster)
    {
        base.CreateMonster(monster);

        if(((ClientCommon.PacketData.PDCursedDockMonsterInstance)monster).monsterType == 2)
        {
            MonsterManager[monster.instanceId].SetMonsterType(2);
        }
        return true;
    }
}
