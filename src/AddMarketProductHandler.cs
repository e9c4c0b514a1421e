/*
 * Handles the AddMarketProduct reply. On Success the raw body is deserialized and passed to
 * ResponseAddMarketProduct; on CannotProceedRequest the controller's trade message routine runs
 * with the value 99 and no body. Other codes are only logged.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AddMarketProductHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public AddMarketProductHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.AddMarketProduct;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("AddMarketProductHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (short)ReturnCodes.Success)
		{
            byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
			AddMarketProductResponseBody body = Body.DeserializeRaw<AddMarketProductResponseBody>(rawBody);
			_controller.ResponseAddMarketProduct(body);
		}
        else if (response.ReturnCode == (short)ReturnCodes.CannotProceedRequest)
        {
            // No body is read on this path; what the value 99 leads to is decided inside
            // TradeExceptionMessage.
            _controller.TradeExceptionMessage(99);
        }
	}
}
