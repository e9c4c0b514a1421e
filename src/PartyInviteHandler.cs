/*
 * Handles the reply to inviting a character to a party. OK decodes the body and passes it to
 * ResponsePartyInvite, and each of eight failure codes becomes one PartyException number. Codes
 * outside these nine are only logged.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class PartyInviteHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public PartyInviteHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return Operations.PartyInvite; }
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("PartyInviteHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		if (response.ReturnCode == (short)OperationReturnCode.OK) //성공
		{
			// The body is read only on OK; failures are reported by number alone.
			PartyInviteResponseBody  partyInviteBody = Body.DeserializeRaw<PartyInviteResponseBody>((byte[])response.Parameters[GameOperationParameterKey.Body]);
			_controller.ResponsePartyInvite(partyInviteBody);
		}
		else if (response.ReturnCode == (short)OperationReturnCode.PartyBeingNotInMyParty)	//파티에 가입 되어있지 않습니다.
		{
			// Not being in a party maps to 2, the number the exit, my-party, reject and leader
			// change handlers use for the same code.
			_controller.PartyException(2);
		}
		else if (response.ReturnCode == (short)OperationReturnCode.PartyInviteePermissionDenied)	//파티 초대 권한이 없습니다.
		{
			// Permission failures map to 6 here, as they do in the leader change and reject
			// handlers for their own permission codes.
			_controller.PartyException(6);
		}
		else if (response.ReturnCode == (short)OperationReturnCode.PartyMemberCountFull)	//파티의 인원 수가 가득 찼습니다.
		{
			_controller.PartyException(9);
		}
		else if (response.ReturnCode == (short)OperationReturnCode.PartyInviteeNotInMyCharacterFriend)	//초대하려는 캐릭터가 내 친구목록에 들어있지 않습니다.
		{
			_controller.PartyException(11);
		}
		else if (response.ReturnCode == (short)OperationReturnCode.PartyInviteeNotOnline)	//초대하려는 캐릭터가 온라인 상태가 아닙니다.
		{
			_controller.PartyException(12);
		}
		else if (response.ReturnCode == (short)OperationReturnCode.PartyInviteeInMyParty)	//이미 내 파티원 입니다.
		{
			_controller.PartyException(13);
		}
		else if (response.ReturnCode == (short)OperationReturnCode.PartyNotInQuestProgressing)	//진행중인 퀘스트가 없습니다.
		{
			_controller.PartyException(14);
		}
		else if (response.ReturnCode == (short)OperationReturnCode.PartyAlreadyJoinSeasonDungeon)	//계절던전에 이미 참여중인 파티입니다.
		{
			_controller.PartyException(3);
		}
	}
}
