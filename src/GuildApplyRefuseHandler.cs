/*
 * Relays the reply to refusing one guild application. Return code 0 decodes response parameter key
 * 2 and calls ResponseGuildApplyRefuse; every nonzero code is logged and then ignored, with no
 * controller call.
 */
using UnityEngine;

using ClientCommon;

public class GuildApplyRefuseHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;

	public GuildApplyRefuseHandler(GameUIController controller) : base(null) 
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
		Debug.Log("GuildApplyRefuseHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if (response.ReturnCode == (byte)0)
		{
			ClientCommon.CommandBody.GuildApplyRefuseResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.GuildApplyRefuseResponseBody>((byte[])response.Parameters[2]);
			_controller.ResponseGuildApplyRefuse(body);
		}
		else
		{
		}
	}
	
	
	
}
