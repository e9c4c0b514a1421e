/*
 * Handles the reply to turning down a request to join the party. OK calls ResponsePartyReject with
 * no body, three failure codes become PartyException 2, 6 and 10, and other codes are only logged.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon.CommandBody;

public class PartyRejectHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public PartyRejectHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return Operations.PartyReject; }
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("GameUIController::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		if (response.ReturnCode == (short)OperationReturnCode.OK) //성공
		{
			_controller.ResponsePartyReject();
		}
		else if (response.ReturnCode == (short)OperationReturnCode.PartyBeingNotInMyParty)	//파티에 가입 되어있지 않습니다.
		{
			_controller.PartyException(2);
		}
		else if (response.ReturnCode == (short)OperationReturnCode.PartyRejectPermissionDenied)	//파티 요청 승인 거부 권한이 없습니다.
		{
			_controller.PartyException(6);
		}
		else if (response.ReturnCode == (short)OperationReturnCode.PartyRequestedCharacterIdDidntFind)	//지정된 캐릭터 ID로 파티 요청한 캐릭터가 없습니다.
		{
			// Among these handlers, 10 is used only here, for a requester id the server could not
			// find.
			_controller.PartyException(10);
		}
	}
}
