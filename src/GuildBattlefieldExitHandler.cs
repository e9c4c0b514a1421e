/*
 * Relays the reply to leaving a guild battlefield. Code 0 decodes response parameter key 2 and
 * calls ResponseGuildBattlefieldExit; for any nonzero code the switch, whose only case 101 just
 * breaks, leaves controller and UI untouched.
 */
using UnityEngine;

using ClientCommon;

public class GuildBattlefieldExitHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;

	public GuildBattlefieldExitHandler(GameUIController controller) : base(null) 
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
		Debug.Log("GuildBattlefieldExitHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (byte)0)
		{
			ClientCommon.CommandBody.GuildBattlefieldExitResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.GuildBattlefieldExitResponseBody>((byte[])response.Parameters[2]);
			_controller.ResponseGuildBattlefieldExit(body);
		}
		else
		{
			switch(response.ReturnCode)
			{
				case (byte)101:
					break;
			}
		}
	}
}
