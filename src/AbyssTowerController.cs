/*
 * Drives the abyss tower scene on the client. The constructor wires up the operation and event
 * handlers, marks the selected character as inside the tower, and at once asks the server to
 * challenge the next floor. The challenge response enters the local player, the start event spawns
 * the floor's monsters, and the clear event pays out and raises the stored floor so the next
 * challenge targets one floor higher. Fail and exit both leave by loading the town or a region
 * scene chosen from the continent id. The static instance points at the controller assigned last.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;

public class AbyssTowerController : InGameController
{
    AbyssTowerView _view;


    /// <summary>
    /// Overwritten by each constructor call and by the Inst setter, so it holds whichever
    /// controller was assigned last.
    /// </summary>
    private static AbyssTowerController _instance;

    public AbyssTowerController(View controlledView, byte subOperationCode = 1)
        : base(controlledView, subOperationCode)
    {
        this._view = (AbyssTowerView)controlledView;

        this._location = PlayerLocation.AbyssTower;

        _instance = this;

        // The handlers are registered before SendAbyssTowerChallenge runs at the end of the
        // constructor, so the reply to that request has a handler to be routed to.
        this.OperationHandlers.Add((short)ClientCommandName.ABYSS_TOWER_CHALLENGE, new AbyssTowerChallengeHandler(this));
        this.OperationHandlers.Add((short)ClientCommandName.ABYSS_TOWER_EXIT, new AbyssTowerExitHandler(this));
        this.OperationHandlers.Add((short)ClientCommandName.IN_GAME_SET_MONSTER_OWNERSHIP, new SetMonsterOwnershipHandler(this));

        this.EventSubCodeHandlers.Add((short)ClientCommon.ServerEventSubCode.ABYSS_TOWER_CLEAR, new AbyssTowerClearEventHandler(this));
        this.EventSubCodeHandlers.Add((short)ClientCommon.ServerEventSubCode.ABYSS_TOWER_FAIL, new AbyssTowerFailEventHandler(this));
        this.EventSubCodeHandlers.Add((short)ClientCommon.ServerEventSubCode.ABYSS_TOWER_START, new AbyssTowerStartEventHandler(this));

        // While inside, the character is marked with dungeon id 1 and level 0, auto quest is
        // switched off and the auto-move continent is reset to -1.
        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.AbyssTower;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = 0;
        Config.instance.SelectedPlayCharacter.AutoQuest = false;
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;

        _view.FollowBackCamera(false);
        SendAbyssTowerChallenge();

        // Sends the base controller's monster-count notifications to the dungeon counter in the
        // UI.
        this.OnUpdateMonsterCount += UpdateMonsterCount;
    }

    public static AbyssTowerController Inst
    {
        get
        {
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }

    public void SendAbyssTowerChallenge()
    {
        AbyssTowerChallengeCommandBody body = new AbyssTowerChallengeCommandBody();
        // Targets the floor after the last one stored. For example, an AbyssTowerFloor of 7 sends
        // targetFloor 8. The clear event increments the stored floor, which moves the next target
        // up by one.
        body.targetFloor = Config.instance.SelectedPlayCharacter.AbyssTowerFloor + 1;

        this.SendGenericCommand(body, ClientCommandName.ABYSS_TOWER_CHALLENGE, true, false);
    }


    public void SendAbyssTowerExit()
    {
        AbyssTowerExitCommandBody body = new AbyssTowerExitCommandBody();
        this.SendGenericCommand(body, ClientCommandName.ABYSS_TOWER_EXIT, true, false);
    }


    public void ReceiveAbyssTowerChallenge(AbyssTowerChallengeResponseBody body)
    {
        // Null is passed for the other heroes. Monsters are spawned separately, by the start
        // event.
        this.ReceiveEnterPlayer(body.myAccountHero, null);

        // When the auto-battle setting is on, the character is flagged for teleport.
        if (Config.instance.GameConfig.AutoBattleBaseSetting)
        {
            Config.instance.SelectedPlayCharacter.IsTeleport = true;
        }
    }


    public void ReceiveAbyssTowerStartEvent(SEBAbyssTowerStartEventBody body)
    {
        Debug.Log("body.monsters.Length :: " + body.monsters.Length);
        
        // Each monster goes through the CreateMonster override below, which registers its data
        // before the base spawn. An empty array spawns nothing and the UI shows a count of 0.
        for (int i = 0; i < body.monsters.Length; i++)
        {
            CreateMonster(body.monsters[i]);
        }

        this._view.gameUI.DungeonStart();
        this._view.gameUI.UpdateDungeonMonsterCount(body.monsters.Length);
    }


    public void ReceiveAbyssTowerClearEvent(SEBAbyssTowerClearEventBody body)
    {
        // Every dead hero is revived at its full MaxHp before the clear results are shown.
        foreach (var hero in HeroManager)
        {
            var character = hero.Value;
            if (character.Dead)
            {
                character.ReviveHero(character.AccountHeroData.MaxHp);
            }
        }

        Config.instance.SelectedPlayCharacter.OwnGold = body.ownGold;
        Config.instance.SelectedPlayCharacter.StarEssense = body.starEssense;
        // Raising the stored floor here is what makes the next SendAbyssTowerChallenge ask for the
        // following floor.
        Config.instance.SelectedPlayCharacter.AbyssTowerFloor++;


        this._view.gameUI.SetChangedInventorySlots(body.changedInventorySlots);
        this._view.gameUI.DisplayDungeonClear(body, true, 2f);
        this._view.gameUI.CloseDeadPopup();
    }


    public void ReceiveAbyssTowerFailEvent(SEBAbyssTowerFailEventBody body)
    {
        foreach (var hero in HeroManager)
        {
            var character = hero.Value;
            if (character.Dead)
            {
                character.ReviveHero(character.AccountHeroData.MaxHp);
            }
        }

        string scene = "";
        string region = "";
        // Continent id 0 loads the town scene. Any other id loads a region scene named from the id
        // padded to two digits: 3 gives "Region_03", and 12 gives "Region_12".
        if (body.continentId == 0)
        {
            scene = "Town";
            region = "Town";
        }
        else
        {
            scene = "Region_" + body.continentId.ToString("0#");
            region = "Region";
        }

        this._view.gameUI.StartCoroutine("LoadScene", scene);
    }

    public void ReceiveAbyssTowerExit(AbyssTowerExitResponseBody body)
    {
        // The returned hp is written to both Hp and HpBar, so the bar matches the stored value
        // after the scene loads.
        Config.instance.SelectedPlayCharacter.Hp = body.hp;
        Config.instance.SelectedPlayCharacter.HpBar = body.hp;

        string scene = "";
        string region = "";
        if (body.continentId == 0)
        {
            scene = "Town";
            region = "Town";
        }
        else
        {
            scene = "Region_" + body.continentId.ToString("0#");
            region = "Region";
        }

        this._view.gameUI.StartCoroutine("LoadScene", scene);
    }


    public override bool CreateMonster(PDMonsterInstance monster)
    {
        // A repeated instance id keeps its first Mob entry instead of adding a second. The base
        // spawn runs either way, and the method always returns true.
        if (!MonsterDataManager.ContainsKey(monster.instanceId))
        {
            MonsterDataManager.Add(monster.instanceId, new Mob(monster));
        }
        base.CreateMonster(monster);

        return true;
    }

    void UpdateMonsterCount(int nMonsterCount)
    {
        this._view.gameUI.UpdateDungeonMonsterCount(nMonsterCount);
    }

}
