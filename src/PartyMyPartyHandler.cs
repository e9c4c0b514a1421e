/*
 * Handles the reply to a request for the player's own party. OK decodes the body for
 * ResponseMyParty, not being in a party becomes PartyException 2, and other codes are only logged.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class PartyMyPartyHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public PartyMyPartyHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return Operations.PartyMyParty; }
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("PartyMyPartyHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		if (response.ReturnCode == (short)OperationReturnCode.OK) //성공
		{
			PartyMyPartyResponseBody  partyMyPartyBody = Body.DeserializeRaw<PartyMyPartyResponseBody>((byte[])response.Parameters[GameOperationParameterKey.Body]);
			_controller.ResponseMyParty(partyMyPartyBody);
		}
		else if (response.ReturnCode == (short)OperationReturnCode.PartyBeingNotInMyParty)	//파티에 가입 되어있지 않습니다.
		{
			// In this branch ResponseMyParty is not called at all; the controller hears only the
			// exception number.
			_controller.PartyException(2);
		}
	}
}
