/*
 * Handles the BeadArrangeInventory reply: on Success the raw body is deserialized into a
 * BeadArrangeInventoryResponseBody and given whole to ResponseBeadArrangeInventory. Failure codes
 * are only logged, with no toast or callback.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class BeadArrangeInventoryHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public BeadArrangeInventoryHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.BeadArrangeInventory;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("BeadArrangeInventoryHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (short)ReturnCodes.Success)
		{
            // The body is cast from the RawBody parameter only after the Success check.
            byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
            BeadArrangeInventoryResponseBody body = Body.DeserializeRaw<BeadArrangeInventoryResponseBody>(rawBody);
			_controller.ResponseBeadArrangeInventory(body);
		}
	}
}
