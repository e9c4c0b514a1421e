/*
 * Relays the reply to a guild banish request. Code 0 decodes response parameter key 2 and calls
 * ResponseGuildBanish; code 101 calls GuildTargetCharacterException without a body; any other
 * nonzero code is only logged, with no controller call.
 */
using UnityEngine;

using ClientCommon;

public class GuildBanishHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;


	public GuildBanishHandler(GameUIController controller) : base(null) 
	{
		_controller = controller;
	}
	
	public override byte Code 
	{
		get 
		{
			return (byte)0;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("GuildBanishHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (byte)0)
		{
			ClientCommon.CommandBody.GuildBanishResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.GuildBanishResponseBody>((byte[])response.Parameters[2]);
			_controller.ResponseGuildBanish(body);
		}
		else if (response.ReturnCode == (byte)101)
		{
			_controller.GuildTargetCharacterException();
		}
	}
}
