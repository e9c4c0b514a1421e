/*
 * Receives the reply to the Secret Chamber create command and forwards it to the GameUIController
 * held in its own field, since the base is given null.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class SecretChamberCreateHandler : PhotonOperationHandler
{
    private GameUIController _controller = null;
    public SecretChamberCreateHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)Operation.SendCommand; }
    }

    public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        Debug.Log("SecretChamberCreateHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // Success passes the decoded body; failure passes null with the code, so
        // ResponseSecretChamberCreate must handle a null body.
        if (response.ReturnCode == (short)ReturnCode.OK)
        {
            SecretChamberCreateResponseBody body = Body.DeserializeRaw<SecretChamberCreateResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
            _controller.ResponseSecretChamberCreate(body, response.ReturnCode);
        }
        else
        {
            _controller.ResponseSecretChamberCreate(null, response.ReturnCode);
        }
    }
}
