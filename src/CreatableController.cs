/*
 * Sets up the arena play mode. Building the controller publishes it through the static Inst
 * property and writes arena state into the selected character's dungeon info, then sets the view's
 * camera.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class CreatableController : InGameController
{
    private CreatableView _view;
    private static CreatableController _instance;
    public static CreatableController Inst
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

    public CreatableController(View controlledView, byte subOperationCode = 1)
        : base(controlledView, subOperationCode)
    {
        // The cast throws InvalidCastException unless the view is a CreatableView.
        _view = (CreatableView)controlledView;
        _location = PlayerLocation.Arena;
        
        // ResetInstanceController runs first, and _instance is assigned after it so that Inst
        // refers to this controller.
        ResetInstanceController();
        _instance = this;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.Arena;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = (uint)(1);
        // The dungeon id is fixed at 1, and the difficulty is copied from the character's
        // Tradition value.
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = Config.instance.SelectedPlayCharacter.Tradition;

        // 오토플레이 테스트
        Config.instance.SelectedPlayCharacter.AutoQuest = false;
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;

        _view.FollowBackCamera(false);
        
    }

}
