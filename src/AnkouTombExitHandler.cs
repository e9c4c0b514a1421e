/*
 * Handles leaving the AnkouTomb dungeon: a Success reply carrying a raw body is deserialized and
 * its continentId passed to AnkouTombController.HandleAnkouTombExit, the same exit routine the
 * abandon handler calls. Replies without a body, or with another code, do nothing beyond logging.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AnkouTombExitHandler : PhotonOperationHandler
{
	private AnkouTombController _controller;
	
	public AnkouTombExitHandler(AnkouTombController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.AnkouTombExit;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("AnkouTombExitHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		// ContainsKey guards the lookup, leaving rawBody null when the key is absent.
		byte[] rawBody = response.Parameters.ContainsKey((byte)ParameterCode.RawBody) ? (byte[])response.Parameters[(byte)ParameterCode.RawBody] : null;
		if (rawBody != null)
		{
			if (response.ReturnCode == (short)ReturnCodes.Success)
			{
				AnkouTombExitResponseBody body = Body.DeserializeRaw<AnkouTombExitResponseBody>(rawBody);
				_controller.HandleAnkouTombExit(body.continentId);
			}
		}
	}
}
