/// <summary>
/// Handles the reply to a paid daily quest round completion. The body from parameter 2 goes to the
/// controller on code 0, and code 102 shows a localized toast.
/// </summary>
public class DailyQuestRoundPayCompleteHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public DailyQuestRoundPayCompleteHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("DailyQuestRoundPayCompleteHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// Read for every reply before the code check; only the success branch uses it, and codes
		// other than 0 and 102 are just logged.
		ClientCommon.CommandBody.DailyQuestRoundPayCompleteResponseBody response2 = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.DailyQuestRoundPayCompleteResponseBody>((byte[])response.Parameters[(byte)2]);
		if (response.ReturnCode == 0)
		{
			_controller.ResponseDailyQuestRoundPayComplete(response2);
		}
		else if (response.ReturnCode == 102)
		{
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
		}
	}
}
