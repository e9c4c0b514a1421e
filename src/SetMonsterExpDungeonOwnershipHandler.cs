/*
 * Handles the set-ownership reply: parameter 2 is first read as UTF-8 text, then read as an
 * ownership body whose isSet flag goes to the controller's ReceiveMonsterOwnerShipEvent.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using System.Text;
using ClientCommon.CommandBody;

public class SetMonsterExpDungeonOwnershipHandler : PhotonOperationHandler
{
	public SetMonsterExpDungeonOwnershipHandler(ExpDungeonController controller) : base(controller)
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
        string returnMessage = Encoding.UTF8.GetString((byte[])response.Parameters[2]);
        
        if (returnMessage != null)
        {
            // Skipped when the handler's controller is not an ExpDungeonController.
            ExpDungeonController expDungeonController = _controller as ExpDungeonController;

            if (expDungeonController != null)
            {
                SetMonsterOwnershipResponseBody body = ClientCommon.Body.DeserializeRaw<SetMonsterOwnershipResponseBody>((byte[])response.Parameters[2]);
                expDungeonController.ReceiveMonsterOwnerShipEvent(body.isSet);
            }
        }
	}
}
