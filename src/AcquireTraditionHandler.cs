/*
 * Handles the AcquireTradition reply with two outcomes: Success deserializes the body and forwards
 * it to the UI controller, while CannotProceedRequest shows a localized toast through the
 * controller's view. Any other return code is only logged.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AcquireTraditionHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public AcquireTraditionHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.AcquireTradition;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("AcquireTraditionHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if (response.ReturnCode == (short)ReturnCodes.Success)
		{
			byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
			AcquireTraditionResponseBody body = Body.DeserializeRaw<AcquireTraditionResponseBody>(rawBody);
			_controller.ResponseAcquireTradition(body);
		}
		else if(response.ReturnCode == (short)ReturnCodes.CannotProceedRequest)	// Toast: 현재 수행이 불가능한 액션입니다.
		{
			// The toast text is fetched from Config's text dictionary by key rather than written
			// into the code.
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"]);	
		}
	}
}
