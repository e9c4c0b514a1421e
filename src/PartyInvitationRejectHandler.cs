/*
 * Handles the reply to rejecting a party invitation. On OK it decodes the body and notifies
 * ResponsePartyInvitationReject; on any other code it does nothing beyond logging.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class PartyInvitationRejectHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public PartyInvitationRejectHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return Operations.PartyInvitationReject; }
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("PartyInvitationRejectHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		// No failure code is mapped to PartyException here, so a failed rejection gets no feedback
		// from this handler.
		if (response.ReturnCode == (short)OperationReturnCode.OK) //성공
		{
			PartyInvitationRejectResponseBody partyInvitationRejectBody = Body.DeserializeRaw<PartyInvitationRejectResponseBody>((byte[])response.Parameters[GameOperationParameterKey.Body]);
			_controller.ResponsePartyInvitationReject();
		}
	}
}
