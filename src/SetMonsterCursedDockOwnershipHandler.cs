/*
 * Handles the reply to the set-monster-ownership command in the cursed dock. The body is
 * deserialized and only its isSet flag is passed to the CursedDockController.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;
using System.Text;

public class SetMonsterCursedDockOwnershipHandler : PhotonOperationHandler
{
    public SetMonsterCursedDockOwnershipHandler(CursedDockController controller) : base(controller)
    {
    }

    public override byte Code
    {
        get { return (byte)ClientCommandName.CLIENT_COMMAND_SET_MONSTER_OWNERSHIP; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        if (Encoding.UTF8.GetString((byte[])response.Parameters[(byte)ParameterCode.CommandBodyData]) != null)
        {
            // If the handler's controller is not a CursedDockController, the reply is ignored.
            var controller = Controller as CursedDockController;
            if (controller != null)
            {
                var body = Body.DeserializeRaw<CommandBody.SetMonsterOwnershipResponseBody>((byte[])response.Parameters[(byte)ParameterCode.CommandBodyData]);
                // The controller is told only whether ownership was set, not which monster it
                // applies to.
                controller.ReceiveMonsterOwnerShipEvent(body.isSet);
            }
        }
    }
}
