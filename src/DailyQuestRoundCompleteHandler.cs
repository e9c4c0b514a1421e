/// <summary>
/// Handles the reply to completing a daily quest round. On success it raises the locally held daily
/// active entry count before handing the body to the controller. Code 102 shows a localized toast,
/// and other codes are only logged.
/// </summary>
public class DailyQuestRoundCompleteHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public DailyQuestRoundCompleteHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("DailyQuestRoundCompleteHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		ClientCommon.CommandBody.DailyQuestRoundCompleteResponseBody response2 = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.DailyQuestRoundCompleteResponseBody>((byte[])response.Parameters[(byte)2]);
		if (response.ReturnCode == 0)
		{
			// Find picks the first entry with ObjectType 13, and its count rises by one for each
			// successful reply.
			DailyActiveEntry dailyActiveEntry = Config.instance.DailyActiveEntryList.Find((DailyActiveEntry a) => a.ObjectType == 13);
			dailyActiveEntry.CurrentObjectCount++;
			_controller.ResponseDailyQuestRoundComplete(response2);
		}
		else if (response.ReturnCode == 102)
		{
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
		}
	}
}
