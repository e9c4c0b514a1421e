/// <summary>
/// Handles the reply to the Day30Dia reward receive request. On code 0 the body goes to the
/// controller, and the view's loading call then runs for every reply.
/// </summary>
public class Day30DiaRewardReceiveHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public Day30DiaRewardReceiveHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("Day30DiaRewardReceiveHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == 0)
		{
			ClientCommon.CommandBody.Day30DiaRewardReceiveResponseBody response2 = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.Day30DiaRewardReceiveResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ReceiveDay30DiaRewardReceive(response2);
		}
		// Runs for success and failure alike, so the view's SetLoading(false, true) call is never
		// skipped.
		_controller._view.SetLoading(false, true);
	}
}
