/*
 * Handles the reply to the hero enter command in the cursed dock. It only logs the return code and
 * debug message and changes no state.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class EnterCursedDockHandler : PhotonOperationHandler
{
    public EnterCursedDockHandler(CursedDockController controller) : base(controller)
	{
	}

	public override byte Code {
		get {
			return (byte) ClientCommandName.CLIENT_COMMAND_HERO_ENTER;
		}
	}

	public override void OnHandleResponse (OperationResponse response)
	{
		Debug.Log("EnterDungeonHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
	}
}
