/*
 * Handles the reply to removing a member from a party dungeon. The controller is notified only
 * when the reply both carries a non-null body parameter and reports OK; in every other case
 * nothing happens beyond logging.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;
			
public class PartyDungeonBanishMemberHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public PartyDungeonBanishMemberHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}
	
	public override byte Code
	{
		get { return Operations.PartyDungeonBanishMember; }
	}
	
	public override void OnHandleResponse(OperationResponse response)
	{
		UnityEngine.Debug.Log("PartyDungeonBanishMember::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if (response.Parameters.ContainsKey(GameOperationParameterKey.Body) && response.Parameters[GameOperationParameterKey.Body] != null)
		{
			UnityEngine.Debug.Log("Here");
			if (response.ReturnCode == (short) OperationReturnCode.OK)
			{
				PartyDungeonBanishMemberResponseBody partyDungeonBanishMemberBody = Body.DeserializeRaw<PartyDungeonBanishMemberResponseBody>((byte[]) response.Parameters[GameOperationParameterKey.Body]);
				// The controller is called without arguments and is told only that the removal
				// succeeded.
				_controller.ResponsePartyDungeonBanishMember();
			}
		}
	}
}
