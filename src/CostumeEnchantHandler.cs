/// <summary>
/// Forwards the body of a successful costume enchant reply to the game UI controller. A nonzero
/// return code is logged and otherwise dropped, with no message shown to the player.
/// </summary>
public class CostumeEnchantHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public CostumeEnchantHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("CostumeEnchantHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == 0)
		{
			// Parameter 2 is read only on success.
			ClientCommon.CommandBody.CostumeEnchantResponseBody response2 = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.CostumeEnchantResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseCostumeEnchant(response2);
		}
	}
}
