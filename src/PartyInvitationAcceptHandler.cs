/*
 * Handles the reply to accepting a party invitation. OK decodes the body and passes it to
 * ResponsePartyInvitationAccept. Four known failure codes become PartyException numbers 4, 5, 1
 * and 13, and any other code is only logged.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class PartyInvitationAcceptHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public PartyInvitationAcceptHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return Operations.PartyInvitationAccept; }
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("GameUIController::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		if (response.ReturnCode == (short)OperationReturnCode.OK) //성공
		{
			// Only the OK branch touches the body parameter, so failure replies need not carry
			// one.
			PartyInvitationAcceptResponseBody  partyInvitationAcceptBody = Body.DeserializeRaw<PartyInvitationAcceptResponseBody>((byte[])response.Parameters[GameOperationParameterKey.Body]);
			_controller.ResponsePartyInvitationAccept(partyInvitationAcceptBody);
		}
		else if (response.ReturnCode == (short)OperationReturnCode.PartyInvitationHasWithdrawned)	//이미 파티 초대가 철회 되었습니다.
		{
			_controller.PartyException(4);
		}
		else if (response.ReturnCode == (short)OperationReturnCode.PartyMemberCountFull)	//파티의 인원 수가 가득 찼습니다.
		{
			_controller.PartyException(5);
		}
		else if (response.ReturnCode == (short)OperationReturnCode.PartyNameDuplicated)	//파티명이 중복됩니다.
		{
			// A duplicate party name maps to 1, the same number the create handler uses for that
			// code.
			_controller.PartyException(1);
		}
		else if (response.ReturnCode == (short)OperationReturnCode.PartyMemberNotAllowedForTheDungeon) //해당 던전에 참가할 수 없습니다. > 파티원이 장착중인 페틀8 정령이나 펫이 다름
		{
			_controller.PartyException(13);
		}
	}
}
