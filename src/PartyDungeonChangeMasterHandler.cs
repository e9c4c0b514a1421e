/*
 * Handles the reply to changing the party dungeon leader. An OK reply's body is decoded and passed
 * to ResponsePartyDungeonChangeMaster, while any other return code is logged and otherwise
 * ignored.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;
			
public class PartyDungeonChangeMasterHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public PartyDungeonChangeMasterHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}
	
	public override byte Code
	{
		get { return Operations.PartyDungeonChangeMaster; }
	}
	
	public override void OnHandleResponse(OperationResponse response)
	{
		UnityEngine.Debug.Log("PartyDungeonChangeMaster::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		// Unlike the ready and banish handlers, this one does not check the body parameter before
		// the cast, so OK replies must include it.
		if (response.ReturnCode == (short) OperationReturnCode.OK)
		{
			PartyDungeonChangeMasterResponseBody partyDungeonChangeMasterResponseBody = Body.DeserializeRaw<PartyDungeonChangeMasterResponseBody>(
				(byte[]) response.Parameters[GameOperationParameterKey.Body]);
			_controller.ResponsePartyDungeonChangeMaster(partyDungeonChangeMasterResponseBody);
		}
	}
}
