/*
 * Builds the controller for the poison secret chamber. Construction marks the selected character
 * as inside the secret chamber, publishes the new controller through the static Inst, and turns
 * off back-camera follow on its view.
 */
using ClientCommon;
using UnityEngine;

public class SecretPoisonController : SecretChamberController
{
    private static SecretPoisonController _instance;

    private SecretPoisonView _view;

    public SecretPoisonController(View controlledView, byte subOperationCode = 1) :
        base(controlledView, subOperationCode)
    {
        // The cast throws if the view given is not a SecretPoisonView.
        _view = (SecretPoisonView)controlledView;
        _location = PlayerLocation.SecretChamber;

        ResetInstanceController();

        _instance = this;

        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.SecretChamber;
        // The dungeon id is fixed, and the difficulty level is copied from the character's
        // Tradition value.
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = Config.instance.SelectedPlayCharacter.Tradition;
        Config.instance.SelectedPlayCharacter.AutoQuest = false;
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;

        _view.FollowBackCamera(false);
    }
    
    /// <summary>
    /// Holds the most recently constructed poison controller, and the public setter lets other code
    /// replace or clear it.
    /// </summary>
    public static SecretPoisonController Inst 
    {
        get
        {
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }
    
}
