/// <summary>
/// Passes the body of a successful cursed dock create reply to the game UI controller.
/// </summary>
public class CursedDockCreateHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public CursedDockCreateHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("CursedDockCreateHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// Both a non-null parameter 2 and a zero return code are required; if either fails, the
		// reply is dropped after logging.
		if (response.Parameters[(byte)2] != null && response.ReturnCode == 0)
		{
			ClientCommon.CommandBody.CursedDockCreateResponseBody response2 = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.CursedDockCreateResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseCursedDockCreate(response2);
		}
	}
}
