/*
 * Turns the server's reply to a party leader change into controller calls. On success it calls
 * ResponsePartyChangeMaster with no body. Three known failure codes become PartyException numbers,
 * and any other return code is only logged.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon.CommandBody;

public class PartyChangeMasterHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public PartyChangeMasterHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return Operations.PartyChangeMaster; }
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("GameUIController::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		if (response.ReturnCode == (short)OperationReturnCode.OK) //성공
		{
			_controller.ResponsePartyChangeMaster();
		}
		else if (response.ReturnCode == (short)OperationReturnCode.PartyBeingNotInMyParty)	//파티에 가입 되어있지 않습니다.
		{
			// Not being in a party maps to 2 here, as it does in the exit, invite, my-party and
			// reject handlers.
			_controller.PartyException(2);
		}
		else if (response.ReturnCode == (short)OperationReturnCode.PartyMasterChangePermissionDenied)	//파티장 권한이 없습니다.
		{
			_controller.PartyException(6);
		}
		else if (response.ReturnCode == (short)OperationReturnCode.PartyMemberDidntFind)	//지정된 대원 정보가 없습니다.	
		{
			_controller.PartyException(9);
		}
	}
}
