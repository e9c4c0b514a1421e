/// <summary>
/// Hands a successful daily quest round star grade upgrade reply to the game UI controller. Nonzero
/// return codes get no toast or callback.
/// </summary>
public class DailyQuestRoundStarGradeUpgradeHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public DailyQuestRoundStarGradeUpgradeHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("DailyQuestRoundStarGradeUpgradeHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// Deserialized before the return code is checked, so this also runs on failed replies.
		ClientCommon.CommandBody.DailyQuestRoundStarGradeUpgradeResponseBody response2 = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.DailyQuestRoundStarGradeUpgradeResponseBody>((byte[])response.Parameters[(byte)2]);
		if (response.ReturnCode == 0)
		{
			_controller.ResponseDailyQuestRoundStarGradeUpgrade(response2);
		}
	}
}
