/// <summary>
/// Passes the daily exchange product buy count list from a successful reply to the game UI
/// controller. When the return code is nonzero, the body is never deserialized and the controller
/// receives no call, so only the debug log records the failure.
/// </summary>
public class DailyExchangeProductBuyCountListHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public DailyExchangeProductBuyCountListHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("DailyExchangeProductBuyCountList::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == 0)
		{
			ClientCommon.CommandBody.DailyExchangeProductBuyCountListResponseBody response2 = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.DailyExchangeProductBuyCountListResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseDailyExchangeProductBuyCountList(response2);
		}
	}
}
