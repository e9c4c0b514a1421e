/// <summary>
/// Forwards the cursed dock list from a successful reply to the game UI controller.
/// </summary>
public class CursedDockListHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public CursedDockListHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("CursedDockListResponseBody::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// The null check on parameter 2 comes first, so a reply without a body is skipped even
		// when its code is 0.
		if (response.Parameters[(byte)2] != null && response.ReturnCode == 0)
		{
			ClientCommon.CommandBody.CursedDockListResponseBody response2 = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.CursedDockListResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseCursedDockList(response2);
		}
	}
}
