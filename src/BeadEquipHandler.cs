/*
 * Deserializes the BeadEquip reply on Success and forwards the body to ResponseBeadEquip on the UI
 * controller. Failure codes are logged and not passed on.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class BeadEquipHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public BeadEquipHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.BeadEquip;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("BeadEquipHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// A failed equip leaves client state untouched here, since nothing is forwarded.
		if (response.ReturnCode == (short)ReturnCodes.Success)
		{
            byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
            BeadEquipResponseBody body = Body.DeserializeRaw<BeadEquipResponseBody>(rawBody);
			_controller.ResponseBeadEquip(body);
		}
	}
}
