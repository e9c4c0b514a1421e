/// <summary>
/// Handles the reply to completing the daily quest total, reading the body from parameter 2 before
/// checking the return code.
/// </summary>
public class DailyQuestTotalCompleteHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public DailyQuestTotalCompleteHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("DailyQuestTotalCompleteHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		ClientCommon.CommandBody.DailyQuestTotalCompleteResponseBody response2 = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.DailyQuestTotalCompleteResponseBody>((byte[])response.Parameters[(byte)2]);
		// Code 0 forwards the body, code 102 shows the same localized toast key as the round
		// complete reply, and anything else is only logged.
		if (response.ReturnCode == 0)
		{
			_controller.ResponseDailyQuestTotalComplete(response2);
		}
		else if (response.ReturnCode == 102)
		{
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
		}
	}
}
