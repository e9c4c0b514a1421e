/*
 * Floor view that creates a SecretIceController on Awake and starts the floor by sending a portal
 * exit command once its UI is set.
 */
using ClientCommon.PacketData;
using UnityEngine;

public class SecretIceView : SecretChamberView
{
    SecretIceController _controller;

    public SecretIceView() : base()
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
            _controller = value as SecretIceController;
        }
    }

    public override void Awake()
    {
        Controller = new SecretIceController(this);
    }

    protected override void Start()
    {
        base.Start();
        // Registration comes after base.Start, which has set the menus and played the BGM, and
        // before the portal exit command whose reply lays out the floor.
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
