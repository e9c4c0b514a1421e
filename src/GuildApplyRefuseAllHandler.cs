/*
 * Relays the reply to refusing all guild applications. Only return code 0 decodes response
 * parameter key 2 and calls ResponseGuildApplyRefuseAll; any other code is logged and produces no
 * controller call, so the caller gets no failure signal.
 */
using UnityEngine;

using ClientCommon;

public class GuildApplyRefuseAllHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;

	public GuildApplyRefuseAllHandler(GameUIController controller) : base(null) 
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
		Debug.Log("GuildApplyRefuseAllHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if (response.ReturnCode == (byte)0)
		{
			ClientCommon.CommandBody.GuildApplyRefuseAllResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.GuildApplyRefuseAllResponseBody>((byte[])response.Parameters[2]);
			_controller.ResponseGuildApplyRefuseAll(body);
		}
		else
		{
		}
	}
	
	
	
}
