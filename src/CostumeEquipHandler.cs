/// <summary>
/// Passes a successful costume equip reply, deserialized from parameter 2, to the game UI
/// controller's equip callback. Replies with a nonzero return code are only logged.
/// </summary>
public class CostumeEquipHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public CostumeEquipHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("CostumeEquipHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == 0)
		{
			// The body is read only when the code is 0.
			ClientCommon.CommandBody.CostumeEquipResponseBody response2 = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.CostumeEquipResponseBody>((byte[])response.Parameters[(byte)2]);
			_controller.ResponseCostumeEquip(response2);
		}
	}
}
