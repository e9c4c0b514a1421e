/// <summary>
/// Handles a create jewel reply. On code 0 the body from parameter 2 goes to the controller's jewel
/// callback, on code 101 the controller's trade exception message is shown with argument 99, and
/// other codes are only logged.
/// </summary>
public class CreateJewelHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public CreateJewelHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("GameUIController::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == 0)
		{
			ClientCommon.CommandBody.CreateJewelResponseBody response2 = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.CreateJewelResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseCreateJewel(response2);
		}
		else if (response.ReturnCode == 101)
		{
			_controller.TradeExceptionMessage(99);
		}
	}
}
