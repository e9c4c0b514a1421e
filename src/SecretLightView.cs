/*
 * Unity view for the light secret chamber. Awake creates its SecretLightController, and Start runs
 * the base setup before registering that controller with the game UI, choosing which menus show,
 * opening the secret chamber dungeon panel and sending the portal exit request.
 */
using UnityEngine;

public class SecretLightView : SecretChamberView
{
    private SecretLightController _controller;

    public SecretLightView()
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
            // The as cast leaves _controller null for any controller that is not a
            // SecretLightController.
            _controller = value as SecretLightController;
        }
    }

    public override void Awake()
    {
        Controller = new SecretLightController(this);
    }

    protected override void Start()
    {
        base.Start();

        // Relies on Awake having already assigned _controller.
        _gameUI.RegisterHandlers(_controller);
        _gameUI.ShowRightBottomBattleMenu(true);
        _gameUI.ShowQuestInfo(false);
        _gameUI.ShowAutoPlayerButton(true);
        _gameUI.ShowRightTopMenu(false);
        _gameUI.ShowLeftTopMenu(false);
        _gameUI.OpenDungeonPanel(PlayerLocation.SecretChamber);  
        
        (Controller as SecretChamberController).SendSecretChamberPortalExit();      
    }

    public
        override void PlayStartBGM()
    {
        base.PlayStartBGM();
    }
}
