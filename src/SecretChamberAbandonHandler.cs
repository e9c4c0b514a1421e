/*
 * Receives the reply to the Secret Chamber abandon command and, on success, hands the decoded body
 * to the SecretChamberController's ReceiveSecretChamberAbandonCommand.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class SecretChamberAbandonHandler : PhotonOperationHandler
{
    /// <summary>
    /// The same controller is passed to the base and also kept here with its concrete type, so the
    /// abandon method can be called.
    /// </summary>
    private SecretChamberController _controller = null;
    public SecretChamberAbandonHandler(SecretChamberController controller)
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
        Debug.Log("SecretChamberAbandonHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // Non-OK codes go no further than the log line, so the controller hears only about
        // successful abandons.
        if (response.ReturnCode == (short)ReturnCode.OK)
        {
            SecretChamberAbandonResponseBody body = Body.DeserializeRaw<SecretChamberAbandonResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
            _controller.ReceiveSecretChamberAbandonCommand(body);
        }
    }
}
