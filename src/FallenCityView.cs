/*
 * Sets up the fallen city scene view. Awake creates its FallenCityController, whose constructor
 * spawns the party, and Start then registers that controller's handlers with the game UI, switches
 * the HUD into dungeon battle mode and starts music.
 */
using UnityEngine;
using ClientCommon;

public class FallenCityView : PartyDungeon
{
    FallenCityController _controller;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        _gameUI.RegisterHandlers(_controller);
        _gameUI.ShowRightBottomBattleMenu(true);
        _gameUI.ShowQuestInfo(false);
        _gameUI.ShowAutoPlayerButton(true);
        _gameUI.ShowRightTopMenu(false);
        _gameUI.ShowLeftTopMenu(false);
        _gameUI.OpenDungeonPanel(PlayerLocation.FallenCity);

        // Music starts through the main in-game view, and only when an InGameController exists.
        if (InGameController.Inst != null) ((InGame)InGameController.Inst.ControlledView).PlayStartBGM();
    }

    public override void PlayStartBGM()
    {
        PlayBGM("BGM_A_TheFallenCity");
    }

    public FallenCityView()
    {
    }

    public override IViewController Controller
    {
        get { return _controller; }
        // Any value other than a FallenCityController is stored as null.
        protected set { _controller = value as FallenCityController; }
    }

    void Awake()
    {
        // Unity calls Awake before Start, so the handlers Start registers already exist.
        Controller = new FallenCityController(this);
    }
}
