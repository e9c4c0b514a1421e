/*
 * Receives the reply to the Secret Chamber portal exit command and, when it is OK, gives the
 * decoded body to ReceiveSecretChamberPortalExitCommand on the SecretChamberController.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class SecretChamberPortalExitHandler : PhotonOperationHandler
{
    /// <summary>
    /// The same controller is passed to the base and kept here with its concrete type, so the
    /// portal method can be called.
    /// </summary>
    private SecretChamberController _controller = null;
    public SecretChamberPortalExitHandler(SecretChamberController controller)
        : base(controller)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)Operation.SendCommand; }
    }

    public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        Debug.Log("SecretChamberPortalExitHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // Failures are only logged above; the controller is not told about them.
        if (response.ReturnCode == (short)ReturnCode.OK)
        {
            SecretChamberPortalExitResponseBody body = Body.DeserializeRaw<SecretChamberPortalExitResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
            _controller.ReceiveSecretChamberPortalExitCommand(body);
        }
    }
}
