/*
 * Relays the reply to abandoning a guild battlefield. Code 0 decodes response parameter key 2 and
 * calls ResponseGuildBattlefieldAbandon. Nonzero codes enter a switch whose cases 101, 102 and 103
 * only break, so no failure reaches the controller or the UI.
 */
using UnityEngine;

using ClientCommon;

public class GuildBattlefieldAbandonHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;

	public GuildBattlefieldAbandonHandler(GameUIController controller) : base(null) 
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
		Debug.Log("GuildBattlefieldAbandonHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (byte)0)
		{
			ClientCommon.CommandBody.GuildBattlefieldAbandonResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.GuildBattlefieldAbandonResponseBody>((byte[])response.Parameters[2]);
			_controller.ResponseGuildBattlefieldAbandon(body);
		}
		else
		{
			switch(response.ReturnCode)
			{
				case (byte)101:
					break;
				case (byte)102:
					break;
				case (byte)103:
					break;
			}
		}
	}
}
