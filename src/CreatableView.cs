/*
 * Arena-mode view. Awake builds its CreatableController; Start runs the base InGame setup first,
 * then registers that controller with the game UI, shows the battle menu and auto-play button, and
 * hides the quest info and top menus.
 */
using UnityEngine;

public class CreatableView : InGame
{
    private CreatableController _controller;

    public override IViewController Controller
    {
        get
        {
            return _controller;
        }

        protected set
        {
            // Using 'as' leaves the field null when the value is not a CreatableController.
            _controller = value as CreatableController;
        }
    }

    public override void Awake()
    {
        Controller = new CreatableController(this, 1);
    }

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

        _gameUI.OpenDungeonPanel(PlayerLocation.Arena);
    }


    public override void PlayStartBGM()
    {
        PlayBGM("BGM_A_Arena", true);
    }

}
