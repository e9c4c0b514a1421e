/*
 * Handles the claim of an extra AnkouTomb reward from the UI side: a Success reply with a raw body
 * is deserialized and given to GameUIController.ResponseAnkouTombReceiveAdditionalReward. A reply
 * lacking the body key is skipped whatever its code; failures otherwise reach only the log.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AnkouTombReceiveAdditionalRewardHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public AnkouTombReceiveAdditionalRewardHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.AnkouTombReceiveAdditionalReward;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("AnkouTombReceiveAdditionalRewardHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		byte[] rawBody = response.Parameters.ContainsKey((byte)ParameterCode.RawBody) ? (byte[])response.Parameters[(byte)ParameterCode.RawBody] : null;
		if (rawBody != null)
		{
			// The body check comes before the code check, so both must pass before anything is
			// forwarded.
			if (response.ReturnCode == (short)ReturnCodes.Success)
			{
				AnkouTombReceiveAdditionalRewardResponseBody body = Body.DeserializeRaw<AnkouTombReceiveAdditionalRewardResponseBody>(rawBody);
				
				_controller.ResponseAnkouTombReceiveAdditionalReward(body);
			}
		}
	}
}
