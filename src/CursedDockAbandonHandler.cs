/*
 * Handles the server's reply to the cursed dock abandon command by deserializing the reply body
 * and handing it to the CursedDockController that owns this handler.
 */
using ExitGames.Client.Photon;
using UnityEngine;
using ClientCommon;

public class CursedDockAbandonHandler : PhotonOperationHandler
{
    

    public override byte Code
    {
        get { return (byte)ClientCommandName.CLIENT_COMMAND_CURSEDDOCK_ABANDON; }
    }

    public CursedDockAbandonHandler(CursedDockController controller)
        : base(controller)
    {
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        // The reply is acted on only when it carries body data. The return code is not checked, so
        // a reply without a body is dropped silently.
        if (response.Parameters[(byte)ParameterCode.CommandBodyData] != null)
        {
            var controller = (Controller as CursedDockController);
            if (controller != null)
            {
                var body = Body.DeserializeRaw<CommandBody.CursedDockAbandonResponseBody>((byte[])response.Parameters[(byte)ParameterCode.CommandBodyData]);
                controller.ReceiveCursedDockAbandonCommand(body);
            }
        }
    }
}
