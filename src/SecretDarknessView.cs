/*
 * Floor view that builds a SecretDarknessController on Awake and, once started, asks the server
 * for the floor's layout with a portal exit command.
 */
using UnityEngine;

public class SecretDarknessView : SecretChamberView
{
    private SecretDarknessController _controller;


    public SecretDarknessView()
        : base()
    {
    }

    public override IViewController Controller
    {
        get
        {
            return _controller;
        }
        protected set
        {
            _controller = value as SecretDarknessController;
        }
    }

    public override void Awake()
    {
        Controller = new SecretDarknessController(this);
    }

    protected override void Start()
    {
        base.Start();
        // base.Start has already set the menus and started the BGM. Handlers are registered with
        // this controller before the portal exit command is sent, and that command's reply places
        // heroes, portals and any monster.
        _gameUI.RegisterHandlers(_controller);

        _gameUI.ShowRightBottomBattleMenu(true);
        _gameUI.ShowQuestInfo(false);
        _gameUI.ShowAutoPlayerButton(true);
        _gameUI.ShowRightTopMenu(false);
        _gameUI.ShowLeftTopMenu(false);

        _gameUI.OpenDungeonPanel(PlayerLocation.SecretChamber);
        (Controller as SecretChamberController).SendSecretChamberPortalExit();
    }

    public override void PlayStartBGM()
    {
        base.PlayStartBGM();
    }
}
