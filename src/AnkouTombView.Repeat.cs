/*
 * Unity view for the Ankou tomb scene. It creates the AnkouTombController in Awake, and the
 * controller sends the enter request at once. Initialize is called from the controller's enter
 * response; it sets the HUD menus, opens the tomb dungeon panel and then shows the countdown.
 */
using UnityEngine;

public class AnkouTombView : InGame
{
    private AnkouTombController _controller;

    public override IViewController Controller
    {
        get
        {
            return this._controller;
        }
        protected set
        {
            this._controller = value as AnkouTombController;
        }
    }

    public override void Awake()
    {
        this.Controller = new AnkouTombController(this, 1);
    }

    public void Initialize()
    {
        this._gameUI.ShowRightBottomBattleMenu(true);
        this._gameUI.InitializeCharacterInfo();
        this._gameUI.ShowQuestInfo(false);
        this._gameUI.ShowAutoPlayerButton(true);
        this._gameUI.ShowRightTopMenu(false);
        this._gameUI.ShowLeftTopMenu(false);
        this._gameUI.OpenDungeonPanel(PlayerLocation.AnkouTomb);
        
        this._gameUI.ShowCountDown();
    }


    public override void PlayStartBGM()
    {
        this.PlayBGM("BGM_A_GreatVisir", true);
    }
}
