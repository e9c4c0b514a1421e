using ClientCommon.PacketData;
using UnityEngine;

/// <summary>
/// Base view; Awake builds a SecretChamberController, the controller for this view type.
/// </summary>
public class SecretChamberView : InGame
{
    SecretChamberController _controller;

    public SecretChamberView() : base()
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
            // Any controller that is not a SecretChamberController is stored as null.
            _controller = value as SecretChamberController;
        }
    }

    public override void Awake()
    {
        Controller = new SecretChamberController(this); 
    }

    protected override void Start()
    {
        base.Start();

        _gameUI.ShowRightBottomBattleMenu(true);
        _gameUI.ShowQuestInfo(false);
        _gameUI.ShowAutoPlayerButton(true);
        _gameUI.ShowRightTopMenu(false);
        _gameUI.ShowLeftTopMenu(false);

        if (InGameController.Inst != null)
        {
            ((InGame)InGameController.Inst.ControlledView).PlayStartBGM();
        }
    }


    public override void PlayStartBGM()
    {
        PlayBGM("BGM_A_HiddenRoom");
    }
}
