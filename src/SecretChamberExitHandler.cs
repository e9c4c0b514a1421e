/*
 * Receives the reply to the Secret Chamber exit command and forwards it to the GameUIController
 * held in its own field, since the base is given null.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class SecretChamberExitHandler : PhotonOperationHandler
{
    private GameUIController _controller = null;
    public SecretChamberExitHandler(GameUIController controller)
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
        Debug.Log("SecretChamberExitHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // Non-OK replies reach ResponseSecretChamberExit with a null body and the failure code, so
        // that method must check the body.
        if (response.ReturnCode == (short)ReturnCode.OK)
        {
            SecretChamberExitResponseBody body = Body.DeserializeRaw<SecretChamberExitResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
            _controller.ResponseSecretChamberExit(body, response.ReturnCode);
        }
        else
        {
			_controller.ResponseSecretChamberExit(null, response.ReturnCode);
        }
    }
}
