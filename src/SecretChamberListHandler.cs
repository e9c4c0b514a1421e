/*
 * Receives the reply to the Secret Chamber list command, logs its code and message, and forwards
 * it to the GameUIController kept in its own field, since the base is given null.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class SecretChamberListHandler : PhotonOperationHandler
{
    private GameUIController _controller = null;
	public SecretChamberListHandler(GameUIController controller)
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
		Debug.Log("SecretChamberListHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// A failure still calls ResponseSecretChamberList, with a null body and the code.
		if (response.ReturnCode == (short)ReturnCode.OK) {
			SecretChamberListResponseBody body = Body.DeserializeRaw<SecretChamberListResponseBody> ((byte[])response.Parameters [(byte)ParameterCode.Body]);
			_controller.ResponseSecretChamberList(body, response.ReturnCode);
		}
        else
        {
            _controller.ResponseSecretChamberList(null, response.ReturnCode);
        }
    }
}
