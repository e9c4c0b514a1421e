/*
 * Handles the reply to leaving a party. OK calls ResponsePartyExit without a body, not being in a
 * party becomes PartyException 2, and other codes are only logged.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon.CommandBody;

public class PartyExitHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public PartyExitHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return Operations.PartyExit; }
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("PartyExitHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		// This handler reads no body parameter from a successful exit.
		if (response.ReturnCode == (short)OperationReturnCode.OK) //성공
		{
			_controller.ResponsePartyExit();
		}
		else if (response.ReturnCode == (short)OperationReturnCode.PartyBeingNotInMyParty) //파티에 가입 되어있지 않습니다.
		{
			_controller.PartyException(2);
		}
	}
}
