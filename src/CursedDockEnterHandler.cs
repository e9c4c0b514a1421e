/// <summary>
/// Handles the reply to entering the cursed dock. Success hands the body to the game UI controller,
/// and any failure calls the in-game controller's command to enter the previous place.
/// </summary>
public class CursedDockEnterHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public CursedDockEnterHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("CursedDockEnterHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == 0)
		{
			ClientCommon.CommandBody.CursedDockEnterResponseBody response2 = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.CursedDockEnterResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseCursedDockEnter(response2);
		}
		else
		{
			// Every nonzero code takes this path, not just specific ones.
			InGameController.Inst.SendEnterPrevPlaceCommand();
		}
	}
}
