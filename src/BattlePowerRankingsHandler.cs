/*
 * Turns a successful BattlePowerRankings reply into a typed body and passes it to the UI
 * controller's ResponseBattlePowerRankings. Any other return code is only logged.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class BattlePowerRankingsHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public BattlePowerRankingsHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.BattlePowerRankings;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("BattlePowerRankingsHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		// Rankings reach the controller only on Success; a failed request leaves the previous
		// display to the controller.
		if (response.ReturnCode == (short)ReturnCodes.Success)
		{
			byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
			BattlePowerRankingsResponseBody body = Body.DeserializeRaw<BattlePowerRankingsResponseBody>(rawBody);
			_controller.ResponseBattlePowerRankings(body);
		}
	}
}
