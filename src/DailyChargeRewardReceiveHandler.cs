/// <summary>
/// Handles a daily charge reward reply so that the controller's receive callback runs exactly once
/// per reply: with the body on success, or with null after any failure.
/// </summary>
public class DailyChargeRewardReceiveHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public DailyChargeRewardReceiveHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("DailyChargeRewardReceiveHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == 0)
		{
			ClientCommon.CommandBody.DailyChargeRewardReceiveResponseBody response2 = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.DailyChargeRewardReceiveResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ReceiveDailyChargeRewardReceive(response2);
			return;
		}
		// Codes 101 and 102 each show their own localized toast first; other failing codes show
		// nothing but still reach the null callback below.
		if (response.ReturnCode == 101)
		{
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
		}
		else if (response.ReturnCode == 102)
		{
			_controller._view.DisplayToastMessage(Config.instance.Dic["A34_TXT_023"], 0, ToastPosition.Center);
		}
		_controller.ReceiveDailyChargeRewardReceive(null);
	}
}
