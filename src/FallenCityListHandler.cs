/*
 * Receives the server's reply to the Fallen City list command and forwards it to the
 * GameUIController held in its own field; the base is given null.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

public class FallenCityListHandler : PhotonOperationHandler
{
    private GameUIController _controller = null;

	public FallenCityListHandler(GameUIController controller)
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
		// A non-OK code still reaches the controller, with a null body, so the caller can react to
		// the failure code.
		if (response.ReturnCode == (short)ReturnCode.OK) {
			FallenCityListResponseBody body = Body.DeserializeRaw<FallenCityListResponseBody> ((byte[])response.Parameters [(byte)ParameterCode.Body]);
			_controller.ResponseFallenCityList(body, response.ReturnCode);
		}
        else
        {
            _controller.ResponseFallenCityList(null, response.ReturnCode);
        }
    }
}
