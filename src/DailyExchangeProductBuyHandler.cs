/// <summary>
/// Reports each daily exchange product buy reply to the game UI controller together with its return
/// code.
/// </summary>
public class DailyExchangeProductBuyHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public DailyExchangeProductBuyHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("DailyExchangeProductBuy::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == 0)
		{
			ClientCommon.CommandBody.DailyExchangeProductBuyResponseBody response2 = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.DailyExchangeProductBuyResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseDailyExchangeProductBuy(response2, response.ReturnCode);
		}
		else
		{
			// Failures pass null with the code, so one callback covers both outcomes; the body is
			// deserialized only when the code is 0.
			_controller.ResponseDailyExchangeProductBuy(null, response.ReturnCode);
		}
	}
}
