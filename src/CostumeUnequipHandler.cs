/// <summary>
/// Deserializes a successful costume unequip reply from parameter 2 and hands it to the game UI
/// controller. On a nonzero return code nothing happens beyond the debug log, so the UI gets no
/// callback.
/// </summary>
public class CostumeUnequipHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public CostumeUnequipHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("CostumeUnequipHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == 0)
		{
			ClientCommon.CommandBody.CostumeUnequipResponseBody response2 = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.CostumeUnequipResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseCostumeUnequip(response2);
		}
	}
}
