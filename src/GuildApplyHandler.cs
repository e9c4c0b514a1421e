/*
 * Forwards a guild application reply to GameUIController. Code 0 decodes response parameter key 2
 * and calls ResponseGuildApply; every nonzero code is passed as the raw byte to GuildApplyFail, so
 * each failure reaches the controller.
 */
using UnityEngine;

using ClientCommon;

public class GuildApplyHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;

	public GuildApplyHandler(GameUIController controller) : base(null) 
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
		Debug.Log("GuildApplyHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (byte)0)
		{
			ClientCommon.CommandBody.GuildApplyResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.GuildApplyResponseBody>((byte[])response.Parameters[2]);
			_controller.ResponseGuildApply(body);
		}
		else
		{
			_controller.GuildApplyFail(response.ReturnCode);
		}
	}
	
	
}
