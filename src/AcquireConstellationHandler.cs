/*
 * Handles the AcquireConstellation reply: on Success it deserializes the raw body, passes it to
 * the UI controller, then raises the daily activity counter kept in Config for constellation
 * objects. Other return codes are only logged.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AcquireConstellationHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public AcquireConstellationHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.AcquireConstellation;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("AcquireConstellationHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if (response.ReturnCode == (short)ReturnCodes.Success)
		{
			byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
			AcquireConstellationResponseBody body = Body.DeserializeRaw<AcquireConstellationResponseBody>(rawBody);
			_controller.ResponseAcquireConstellation(body);
			// Runs after the controller has taken the body; it finds the first daily entry whose
			// ObjectType is Constellation and adds one, so a count of 2 becomes 3.
			Config.instance.DailyActiveEntryList.Find(a => a.ObjectType == (int)ObjectType.Constellation).CurrentObjectCount++;
		}
	}
}
