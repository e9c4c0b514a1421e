/// <summary>
/// Reports every daily access reward reply to the game UI controller along with its return code, so
/// the controller is called for failures as well as success.
/// </summary>
public class DailyAccessGetRewardHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public DailyAccessGetRewardHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("dailyAccessGetReward::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == 0)
		{
			ClientCommon.CommandBody.DailyAccessGetRewardResponseBody response2 = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.DailyAccessGetRewardResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseDailyAccessGetReward(response2, response.ReturnCode);
		}
		else
		{
			// On failure the body is not read, and the callback receives null with the failing
			// code.
			_controller.ResponseDailyAccessGetReward(null, response.ReturnCode);
		}
	}
}
