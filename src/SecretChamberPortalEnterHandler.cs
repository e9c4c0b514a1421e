/*
 * Receives the reply to the Secret Chamber portal enter command and, when it is OK, gives the
 * decoded body to ReceiveSecretChamberPortalEnterCommand on the SecretChamberController.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class SecretChamberPortalEnterHandler : PhotonOperationHandler
{
    /// <summary>
    /// The same controller is passed to the base and kept here with its concrete type, so the
    /// portal method can be called.
    /// </summary>
    private SecretChamberController _controller = null;
    public SecretChamberPortalEnterHandler(SecretChamberController controller)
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
        Debug.Log("SecretChamberPortalEnterHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // Failures are only logged above; the controller is not told about them.
        if (response.ReturnCode == (short)ReturnCode.OK)
        {
            SecretChamberPortalEnterResponseBody body = Body.DeserializeRaw<SecretChamberPortalEnterResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
            _controller.ReceiveSecretChamberPortalEnterCommand(body);
        }
    }
}
