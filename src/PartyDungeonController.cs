/*
 * Controller for the party dungeon view. Its constructor registers it as the static instance,
 * loads the GameUI scene additively if it is not open yet, resets the selected character's dungeon
 * and auto-move state in Config, and turns off the back-following camera.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon.CommandBody;

public class PartyDungeonController : InGameController
{
    private PartyDungeon _view = null;

	private static PartyDungeonController _instance = null;

    protected CCursedDockNpcControl cursedDockNpc;

    public PartyDungeonController(View controlledView, byte subOperationCode = 1) : base(controlledView,subOperationCode)
	{
		// The most recently constructed controller replaces any earlier one in Inst.
		_instance = this;
		_location = PlayerLocation.PartyDungeon;

		Debug.Log (controlledView);
        // This throws InvalidCastException if the view is not a PartyDungeon; _view must be set
        // before the FollowBackCamera call below.
        _view = (PartyDungeon)controlledView;
		
		// Checking first avoids loading a second copy of GameUI when it is already open.
		if( !UnityEngine.SceneManagement.SceneManager.GetSceneByName ("GameUI").isLoaded )
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene("GameUI", UnityEngine.SceneManagement.LoadSceneMode.Additive);
		}

		Debug.Log ("InGameController :: " + _instance);

        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = 0;

		Config.instance.SelectedPlayCharacter.AutoQuest = false;
		Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;

		_view.FollowBackCamera (false);
    }

	public static PartyDungeonController Inst
	{
		get { return _instance; }
		set { _instance = value;}
	}

    public int MasterId
    {
        get;
        set;
    }

    public void ReceivePartyDungeonMasterChangedEvent(ClientCommon.ServerEventBody.SEBPartyDungeonMasterChangedEventBody body)
    {
        // Called from outside with the event body; MasterId keeps the last value received.
        MasterId = body.masterId;
    }
}
