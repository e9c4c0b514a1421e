/*
 * An operation handler bound to an ExpDungeonController; its response callback does nothing, so
 * replies with its code have no effect.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon.CommandBody;

public class ExitExpDungeonHandler : PhotonOperationHandler
{
	public ExitExpDungeonHandler(ExpDungeonController controller) : base(controller)
    {
    }

    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    public override void OnHandleResponse(OperationResponse response)
	{
    }
}
