/// <summary>
/// Handles a Day30 reward receive reply. Success passes the body to the controller, failure passes
/// null, after a toast for code 102, and the view's loading call runs after either branch.
/// </summary>
public class Day30RewardReceiveHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public Day30RewardReceiveHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("Day30RewardReceiveHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == 0)
		{
			ClientCommon.CommandBody.Day30RewardReceiveResponseBody response2 = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.Day30RewardReceiveResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ReceiveDay30RewardReceive(response2);
		}
		else
		{
			// Only code 102 shows a toast; 101, 103 and other codes fall through silently to the
			// null callback.
			switch (response.ReturnCode)
			{
			case 101:
				break;
			case 102:
				_controller.DisplayToastMessage(Config.instance.Dic["A24_TXT_028"]);
				break;
			case 103:
				break;
			}
			_controller.ReceiveDay30RewardReceive(null);
		}
		_controller._view.SetLoading(false, true);
	}
}
