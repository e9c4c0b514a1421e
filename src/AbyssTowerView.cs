/*
 * Unity view for the abyss tower scene. Awake builds the AbyssTowerController, whose constructor
 * already sends the challenge request. Start then registers that controller's handlers with the
 * game UI and sets up the dungeon HUD. Unity calls Awake before Start, so _controller is already
 * set when RegisterHandlers runs.
 */
using UnityEngine;



public class AbyssTowerView : InGame
{
    private AbyssTowerController _controller;

    public override IViewController Controller
    {
        get
        {
            return this._controller;
        }
        protected set
        {
            // Any value that is not an AbyssTowerController leaves the field null.
            this._controller = value as AbyssTowerController;
        }
    }

    public override void Awake()
    {
        this.Controller = new AbyssTowerController(this, 1);
    }

    protected override void Start()
    {
        base.Start();

        this._gameUI.RegisterHandlers(this._controller);
        Initialize();
    }

    public void Initialize()
    {
        this._gameUI.ShowRightBottomBattleMenu(true);
        this._gameUI.InitializeCharacterInfo();
        this._gameUI.ShowQuestInfo(false);
        this._gameUI.ShowAutoPlayerButton(true);
        this._gameUI.ShowRightTopMenu(false);
        this._gameUI.ShowLeftTopMenu(false);
        this._gameUI.OpenDungeonPanel(PlayerLocation.AbyssTower);
    }

    //override : InGame
    public override void PlayStartBGM()
    {
        this.PlayBGM("BGM_A_Abyss", true);
    }
}
