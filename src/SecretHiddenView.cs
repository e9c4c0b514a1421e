/*
 * Floor view whose Awake creates a SecretHiddenController and whose Start requests the floor
 * layout from the server.
 */
using ClientCommon.PacketData;
using UnityEngine;

public class SecretHiddenView : SecretChamberView
{
    SecretHiddenController _controller;

    public SecretHiddenView() : base()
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
            _controller = value as SecretHiddenController;
        }
    }

    public override void Awake()
    {
        Controller = new SecretHiddenController(this);
    }

    protected override void Start()
    {
        base.Start();
        // Handlers are registered with this controller before the portal exit command goes out;
        // its reply positions heroes, portals and any monster and shows the floor name.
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
