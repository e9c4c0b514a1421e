/// <summary>
/// Routes a create marble reply. A zero return code sends the deserialized body to the controller,
/// and code 101 calls the controller's trade exception message with 99, as the jewel and orichalcum
/// replies do. Other codes stop after the log line.
/// </summary>
public class CreateMarbleHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public CreateMarbleHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("CreateMarbleHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == 0)
		{
			ClientCommon.CommandBody.CreateMarbleResponseBody response2 = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.CreateMarbleResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseCreateMarble(response2);
		}
		else if (response.ReturnCode == 101)
		{
			_controller.TradeExceptionMessage(99);
		}
	}
}
