/*
 * Unity view for the actual-training scene. Awake creates the ActualTrainingController, which
 * sends the enter request at once. Start registers that controller with the game UI, sets which
 * HUD menus show, opens the training dungeon panel and stamps the enter time. Pressing keypad 5
 * sends the exit request.
 */
using UnityEngine;

public class ActualTrainingView : InGame
{
    private ActualTrainingController _controller;

    public override IViewController Controller
    {
        get
        {
            return this._controller;
        }
        protected set
        {
            this._controller = value as ActualTrainingController;
        }
    }

    public override void Awake()
    {
        this.Controller = new ActualTrainingController(this, 1);
    }

    protected override void Start()
    {
        base.Start();

        this._gameUI.RegisterHandlers(this._controller);

        this._gameUI.ShowRightBottomBattleMenu(true);
        this._gameUI.ShowQuestInfo(false);
        this._gameUI.ShowAutoPlayerButton(true);
        this._gameUI.ShowRightTopMenu(false);
        this._gameUI.ShowLeftTopMenu(false);
        this._gameUI.OpenDungeonPanel(PlayerLocation.ActualTraining);


        // The enter time is taken from the server clock once the HUD has been set up.
        Config.instance.ActualTraining.SetEnterTime();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Keypad5))
        {
            ((ActualTrainingController)this.Controller).SendActualTrainingExit();
        }
    }


    //override : InGame
    public override void PlayStartBGM()
    {
        this.PlayBGM("BGM_A_CoralIsland", true);
    }
}
