/*
 * Runs the one-on-one Field of Honor match. The constructor registers the exit and abandon command
 * handlers and the defeat and victory event handlers, writes the match into the selected
 * character's dungeon info and publishes itself through Inst. Once the scene is active, the view
 * calls CreateFieldOfHonorHero. That method spawns the local hero and the opponent at opposite
 * ends of the arena, then starts the view's FieldOfHonorStart coroutine, which later calls
 * GameStart. Defeat and victory events copy progress into Config. Exit and abandon send commands
 * whose responses load a scene or show the failure panel.
 */
using ClientCommon;
using UnityEngine;

public class FieldOfHonorController : InGameController
{
    private FieldOfHonorView _view;

    /// <summary>
    /// The two starting points mirror each other across z = 0, at z = -18 for the local hero and z
    /// = 18 for the opponent.
    /// </summary>
    private Vector3 PlayerStartingPosition;
    private Vector3 UserStartingPosition;

    /// <summary>
    /// Assigned only when CreateFieldOfHonorHero gets past the duplicate-id check; GameStart
    /// dereferences it.
    /// </summary>
    private CPvpUserObject PvpUser;
    private float m_fStartDelay;
    
    public FieldOfHonorController(View controlledView, byte subOperationCode = (byte) 1) : base(controlledView, subOperationCode)
    {
        _view = (FieldOfHonorView) controlledView;
        _location = PlayerLocation.FieldOfHonor;
        ResetInstanceController();

        // Each newly built controller replaces the static instance.
        Inst = this;

        OperationHandlers.Add((short) ClientCommandName.FIELD_OF_HONOR_EXIT, new FieldOfHonorExitHandler(this));
        OperationHandlers.Add((short) ClientCommandName.FIELD_OF_HONOR_ABANDON, new FieldOfHonorAbandonHandler(this));

        EventSubCodeHandlers.Add((short) ServerEventName.FIELD_OF_HONOR_DEFEAT, new FieldOfHonorDefeatEventHandler(this));
        EventSubCodeHandlers.Add((short) ServerEventName.FIELD_OF_HONOR_VICTORY, new FieldOfHonorVictoryEventHandler(this));

        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.FieldOfHonor;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
        // The difficulty slot carries the character's Tradition value; the dungeon id is fixed at
        // 1.
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = Config.instance.SelectedPlayCharacter.Tradition;
        Config.instance.SelectedPlayCharacter.AutoQuest = false;
        // Auto-questing and continent auto-move are switched off for the match, and -1 clears the
        // auto-move target.
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;
        _view.FollowBackCamera(false);

        UserStartingPosition = new Vector3(1.67f, 3.61f, 18);
        PlayerStartingPosition = new Vector3(1.67f, 3.61f, -18);
    }

    public static FieldOfHonorController Inst {
        get { return _instance; }
        set { _instance = value; }
    }


    private static FieldOfHonorController _instance;

    public void CreateFieldOfHonorHero()
    {
        // The local hero enters at full health, with TotalMaxHp truncated to int, and with the
        // character's current fp.
        Config.instance.FieldOfHonor.MyAccountHero.hp = (int) Config.instance.SelectedPlayCharacter.TotalMaxHp;
        Config.instance.FieldOfHonor.MyAccountHero.fp = Config.instance.SelectedPlayCharacter.Fp;

        CreatePlayerObject(Config.instance.FieldOfHonor.MyAccountHero);

        _view.gameUI.SendLog("FieldOfHonor", 0);
        _view.gameUI.SetLoadingProgressValue(0.57f);
        FindPlayer().transform.position = PlayerStartingPosition;
        // Both combatants get the Mob tag and layer; the opponent receives the same below.
        FindPlayer().tag = "Mob";
        FindPlayer().gameObject.layer = LayerMask.NameToLayer("Mob");

        // User
        AccountHero accountHero = new AccountHero(Config.instance.FieldOfHonor.TargetAccountHero);
        // An opponent already registered under this id ends the method early, before the scene
        // change finishes and before the start coroutine is launched.
        if(HeroManager.ContainsKey(accountHero.AccountHeroId))
            return;



        // The prefab path is a plain concatenation, so HeroId 2 loads "Avatar/Player12".
        GameObject gameObject = Resources.Load("Avatar/Player1" + accountHero.HeroId) as GameObject;
        // The spawn point is adjusted for a flying hero, and the facing comes from the opponent's
        // RotationY.
        GameObject userObject = Instantiate(gameObject, AdjustDestinationPoint(
            new Vector3(UserStartingPosition .x, UserStartingPosition.y, UserStartingPosition.z),
            accountHero.IsFlying), Quaternion.Euler(0, accountHero.RotationY, 0)) as GameObject;

        _view.gameUI.SendLog("FieldOfHonor", 20);
        _view.gameUI.SetLoadingProgressValue(0.64f);

        userObject.name = accountHero.AccountHeroId.ToString();
        userObject.tag = "Mob";
        userObject.layer = LayerMask.NameToLayer("Mob");

        // The player-control component is removed so that the CPvpUserObject added next drives the
        // opponent. Unity defers Destroy to the end of the frame.
        Destroy(userObject.GetComponent<CPlayerObject>());

        _view.gameUI.SendLog("FieldOfHonor", 40);
        _view.gameUI.SetLoadingProgressValue(0.71f);
        CPvpUserObject pvpUser = userObject.AddComponent<CPvpUserObject>();

        _view.gameUI.SendLog("FieldOfHonor", 60);
        _view.gameUI.SetLoadingProgressValue(0.78f);
        PvpUser = pvpUser;
        pvpUser.Id = accountHero.AccountHeroId;
        pvpUser.InitUser(accountHero);

        // Registering the opponent here is what the duplicate check above tests on later calls.
        HeroManager.Add(accountHero.AccountHeroId, pvpUser);

        SwitchEquipment switchEquipment = pvpUser.GetComponent<SwitchEquipment>();

        _view.gameUI.SendLog("FieldOfHonor", 80);
        _view.gameUI.SetLoadingProgressValue(0.85f);
        switchEquipment.SetCharacterIdx(accountHero.HeroId);
        switchEquipment.SetBroom(false, accountHero.MountTier);
        // With a visible costume, only the weapon is applied beneath the costume. Otherwise the
        // base model is reset and all equipped gear is applied.
        if (accountHero.CostumeId > 0 && accountHero.CostumeVisible)
        {
            ChangeWeapon(switchEquipment, accountHero.EquippedGears);
            switchEquipment.SetCostume(accountHero.CostumeId, null);
        }
        else
        {
            switchEquipment.Init(accountHero.HeroId);
            switchEquipment.RemoveCostume();
            StartChangeEquipment(switchEquipment, accountHero.EquippedGears);
        }

        _view.gameUI.SetLoadingProgressValue(0.92f);
        // An opponent with hp of 0 or less spawns already dead and is tagged Dead.
        if (accountHero.Hp <= 0)
        {
            pvpUser.Dead = true;
            pvpUser.GetComponent<Animator>().SetBool("dead", true);
            pvpUser.tag = "Dead";
        }

        _view.gameUI.SendLog("FieldOfHonor", 100);
        _view.gameUI.EndSceneChange();

        // The coroutine is started by name, so it must match the view's FieldOfHonorStart method.
        _view.StartCoroutine("FieldOfHonorStart");
    }

    public void GameStart()
    {
        // A fresh AccountHero is built from the same target data used at spawn, and the opponent
        // is initialised with it when the match begins.
        AccountHero accountHero = new AccountHero(Config.instance.FieldOfHonor.TargetAccountHero);

        PvpUser.Init(accountHero);
        _view.gameUI.DungeonStart();
    }

    public void ReceiveFieldOfHonorDefeatEvent(ServerEventBody.SEBFieldOfHonorDefeatEventBody body)
    {
        Config.instance.SelectedPlayCharacter.Experience = body.exp;
        Config.instance.SelectedPlayCharacter.FamePoint = body.famePoint;

        // Experience and fame are always copied. Stats and level are copied only when the level
        // changed, and only then is the main quest UI refreshed.
        if (Config.instance.SelectedPlayCharacter.Level != body.level)
        {
            Config.instance.SelectedPlayCharacter.StatAgility = body.statAgility;
            Config.instance.SelectedPlayCharacter.StatIntelligence = body.statIntelligence;
            Config.instance.SelectedPlayCharacter.StatPoint = body.statPoint;
            Config.instance.SelectedPlayCharacter.StatStamina = body.statStamina;
            Config.instance.SelectedPlayCharacter.StatStrength = body.statStrength;
            Config.instance.SelectedPlayCharacter.Level = body.level;
            _view.gameUI.OnUpdateMainQuest();
        }
        // The defeat panel is shown with a 2-second argument.
        _view.gameUI.DisplayDungeonFail(body, true, 2f);
        _view.gameUI.UpdateTrainingNotice();
    }

    public void ReceiveFieldOfHonorVictoryEvent(ServerEventBody.SEBFieldOfHonorVictoryEventBody body)
    {
        Config.instance.SelectedPlayCharacter.Experience = body.exp;
        Config.instance.SelectedPlayCharacter.FamePoint = body.famePoint;

        // Same copying rule as the defeat event: stats only on a level change.
        if (Config.instance.SelectedPlayCharacter.Level != body.level)
        {
            Config.instance.SelectedPlayCharacter.StatAgility = body.statAgility;
            Config.instance.SelectedPlayCharacter.StatIntelligence = body.statIntelligence;
            Config.instance.SelectedPlayCharacter.StatPoint = body.statPoint;
            Config.instance.SelectedPlayCharacter.StatStamina = body.statStamina;
            Config.instance.SelectedPlayCharacter.StatStrength = body.statStrength;
            Config.instance.SelectedPlayCharacter.Level = body.level;
            _view.gameUI.OnUpdateMainQuest();
        }
        _view.gameUI.DisplayDungeonClear(body, true, 2f);
        _view.gameUI.UpdateTrainingNotice();
    }

    public void SendFieldOfHonorExit()
    {
        CommandBody.FieldOfHonorExitCommandBody commandBody = new CommandBody.FieldOfHonorExitCommandBody();
        SendGenericCommand(commandBody, ClientCommandName.FIELD_OF_HONOR_EXIT);
    }

    public void ResponseFieldOfHonorExit(CommandBody.FieldOfHonorExitResponseBody responseBody)
    {
        // Continent 0 maps to "Town". Any other id is formatted "0#", so 3 gives "Region_03" and
        // 12 gives "Region_12".
        string sceneName = responseBody.continentId == 0 ? "Town" : "Region_" + responseBody.continentId.ToString("0#");
        string playerLocation = responseBody.continentId == 0 ? "Town" : "Region";

        // Clearing the auto-move target prevents travel from resuming after the scene loads.
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;
        _view.gameUI.StartCoroutine("LoadScene", sceneName);
        _view.gameUI.GoToFieldOfHonor();
    }

    public void SendFieldOfHonorAbandon()
    {
        CommandBody.FieldOfHonorAbandonCommandBody commandBody = new CommandBody.FieldOfHonorAbandonCommandBody();
        SendGenericCommand(commandBody, ClientCommandName.FIELD_OF_HONOR_ABANDON);
    }

    public void ResponseFieldOfHonorAbandon(CommandBody.FieldOfHonorAbandonResponseBody responseBody)
    {
        // Abandoning shows the failure panel with the response body and no delay argument.
        _view.gameUI.DisplayDungeonFail(responseBody, true);
    }
}
