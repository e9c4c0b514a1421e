/// <summary>
/// Hands the body of a successful costume visibility change reply to the game UI controller,
/// deserializing parameter 2 only when the return code is 0. Failures show up only in the debug log
/// line, with no callback or toast.
/// </summary>
public class CostumeVisibilityChangeHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public CostumeVisibilityChangeHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("CostumeVisibilityChangeHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == 0)
		{
			ClientCommon.CommandBody.CostumeVisibilityChangeResponseBody response2 = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.CostumeVisibilityChangeResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseCostumeVisibilityChange(response2);
		}
	}
}
