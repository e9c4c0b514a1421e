/*
 * Handles the reply to a party dungeon member's ready toggle. The decoded body goes to
 * ResponsePartyDungeonMemberChangeReady only when the body parameter is present and non-null and
 * the code is OK.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;
			
public class PartyDungeonMemberChangeReadyHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public PartyDungeonMemberChangeReadyHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}
	
	public override byte Code
	{
		get { return Operations.PartyDungeonMemberChangeReady; }
	}
	
	public override void OnHandleResponse(OperationResponse response)
	{
		UnityEngine.Debug.Log("PartyDungeonMemberChangeReadyHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		// Because the body is checked first, an OK reply without a body, or any failure, is
		// dropped silently after logging, and the controller gets no failure callback.
		if (response.Parameters.ContainsKey(GameOperationParameterKey.Body) && response.Parameters[GameOperationParameterKey.Body] != null)
		{
			if (response.ReturnCode == (short) OperationReturnCode.OK)
			{
				PartyDungeonMemberChangeReadyResponseBody partyDungeonMemberChangeReadyBody = Body.DeserializeRaw<PartyDungeonMemberChangeReadyResponseBody>(
					(byte[]) response.Parameters[GameOperationParameterKey.Body]);
				_controller.ResponsePartyDungeonMemberChangeReady(partyDungeonMemberChangeReadyBody);
			}
		}
	}
}
