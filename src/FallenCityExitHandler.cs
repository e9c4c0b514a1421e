/*
 * Receives the server's reply to the Fallen City exit command and hands it to the GameUIController
 * kept in its own field, since the base is given null.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class FallenCityExitHandler : PhotonOperationHandler
{
    private GameUIController _controller = null;
    public FallenCityExitHandler(GameUIController controller)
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
        // On success the decoded body goes to the controller; on any other code the controller
        // gets null along with the code, so ResponseFallenCityExit must accept a null body.
        if (response.ReturnCode == (short)ReturnCode.OK)
        {
            FallenCityExitResponseBody body =  Body.DeserializeRaw<FallenCityExitResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
            _controller.ResponseFallenCityExit(body, response.ReturnCode);
        }
		else 
		{
            _controller.ResponseFallenCityExit(null, response.ReturnCode);
		}
    }
}
