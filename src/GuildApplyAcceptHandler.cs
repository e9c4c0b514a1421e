/*
 * Forwards the result of accepting a guild application to GameUIController. Code 0 decodes
 * response parameter key 2 and calls ResponseGuildApplyAccept; every nonzero code, whatever its
 * value, goes to GuildApplyAcceptFail as the raw byte, leaving the controller to pick the
 * reaction.
 */
using UnityEngine;

using ClientCommon;

public class GuildApplyAcceptHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;

	public GuildApplyAcceptHandler(GameUIController controller) : base(null) 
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
		Debug.Log("GuildApplyAcceptHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if (response.ReturnCode == (byte)0)
		{
			ClientCommon.CommandBody.GuildApplyAcceptResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.GuildApplyAcceptResponseBody>((byte[])response.Parameters[2]);
			_controller.ResponseGuildApplyAccept(body);
		}
		else
		{
			_controller.GuildApplyAcceptFail(response.ReturnCode);
		}
	}
	
	
	
}
