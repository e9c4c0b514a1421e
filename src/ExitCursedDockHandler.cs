/*
 * Registers for the reply to the hero exit command in the cursed dock and discards that reply
 * unread.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class ExitCursedDockHandler : PhotonOperationHandler
{
    public ExitCursedDockHandler(CursedDockController controller) : base(controller)
	{
	}

	public override byte Code {
		get {
			return (byte) ClientCommandName.CLIENT_COMMAND_HERO_EXIT;
		}
	}

	public override void OnHandleResponse (OperationResponse response)
	{
	}
}
