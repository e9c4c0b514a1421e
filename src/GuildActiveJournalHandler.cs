/*
 * Relays a guild active journal reply to GameUIController. Return code 0 decodes response
 * parameter key 2 and forwards the body; code 101 calls GuildException with no body; every other
 * nonzero code is only logged.
 */
using UnityEngine;

using ClientCommon;

public class GuildActiveJournalHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;


	public GuildActiveJournalHandler(GameUIController controller) : base(null) 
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
		Debug.Log("GuildActiveJournalHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (byte)0)
		{
			ClientCommon.CommandBody.GuildActiveJournalResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.GuildActiveJournalResponseBody>((byte[])response.Parameters[2]);
			_controller.ResponseGuildActiveJournal(body);
		}
		else if (response.ReturnCode == (byte)101)
		{
			_controller.GuildException();
		}
	}
}
