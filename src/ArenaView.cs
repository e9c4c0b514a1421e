/*
 * Unity view for the arena scene. Awake creates the ArenaController, whose constructor sends the
 * enter request at once. Start then registers the UI handlers with that controller and switches
 * the UI to the arena layout, hiding quest info and the top menus. Each frame, pressing keypad 5
 * sends an exit request, and PlayStartBGM plays the arena track on loop.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using UnityEngine;
using UnityEngine.UI;

public class ArenaView : InGame
{
    private ArenaController _controller;

    public override IViewController Controller
    {
        get { return _controller; }
        protected set { _controller = value as ArenaController; }
    }

    public override void Awake()
    {
        Controller = new ArenaController(this);
    }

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

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Keypad5))
            _controller.SendArenaExit();
    }

    public override void PlayStartBGM()
    {
        PlayBGM("BGM_A_Arena", true);
    }
}
