/*
 * Deserializes a successful BeadUnEquip reply and gives the body to the UI controller's
 * ResponseBeadUnEquip. Failure codes appear only in the log and are not forwarded.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class BeadUnEquipHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public BeadUnEquipHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.BeadUnEquip;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("BeadUnEquipHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// The controller is called solely on Success; other codes stop at the log line.
		if (response.ReturnCode == (short)ReturnCodes.Success)
		{
            byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
            BeadUnEquipResponseBody body = Body.DeserializeRaw<BeadUnEquipResponseBody>(rawBody);
			_controller.ResponseBeadUnEquip(body);
		}
	}
}
