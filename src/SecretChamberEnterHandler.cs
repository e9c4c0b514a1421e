/*
 * Receives the reply to the Secret Chamber enter command: a successful reply goes to the
 * GameUIController together with its decoded body.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class SecretChamberEnterHandler : PhotonOperationHandler
{
    private GameUIController _controller = null;
    public SecretChamberEnterHandler(GameUIController controller)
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
        Debug.Log("SecretChamberEnterHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        if (response.ReturnCode == (short)ReturnCode.OK)
        {
            SecretChamberEnterResponseBody body = Body.DeserializeRaw<SecretChamberEnterResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
            _controller.ResponseSecretChamberEnter(body, response.ReturnCode);
        }
        else
        {
			// A failed enter never reaches the GameUIController; instead, the shared
			// InGameController instance is told to send the command that returns the player to the
			// previous place.
			InGameController.Inst.SendEnterPrevPlaceCommand();
		}
    }
}
