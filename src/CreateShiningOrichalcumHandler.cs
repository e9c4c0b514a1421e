/// <summary>
/// Handles a create shining orichalcum reply, reading the body from parameter 2 up front and giving
/// it to the controller on code 0. Code 101 shows the trade exception message with argument 99, and
/// other codes do nothing further.
/// </summary>
public class CreateShiningOrichalcumHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public CreateShiningOrichalcumHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("GameUIController::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// Read before the return code check, unlike in the jewel and marble handlers.
		ClientCommon.CommandBody.CreateShiningOrichalcumResponseBody createShiningOrichalcumResponseBody = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.CreateShiningOrichalcumResponseBody>((byte[])response.Parameters[(byte)2]);
		if (response.ReturnCode == 0)
		{
			_controller.ResponseCreateShiningOrichalcum(createShiningOrichalcumResponseBody);
		}
		else if (response.ReturnCode == 101)
		{
			_controller.TradeExceptionMessage(99);
		}
	}
}
