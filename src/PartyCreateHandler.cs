/*
 * Handles the reply to creating a party. On success the body parameter is decoded and handed to
 * ResponsePartyCreate; a duplicate party name becomes PartyException 1; any other code is only
 * logged.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class PartyCreateHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public PartyCreateHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return Operations.PartyCreate; }
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("GameUIController::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		if (response.ReturnCode == (short)OperationReturnCode.OK) //성공
		{
			// The body parameter is cast straight to byte[], so a successful reply is expected to
			// carry it.
			PartyCreateResponseBody  partyCreateBody = Body.DeserializeRaw<PartyCreateResponseBody>((byte[])response.Parameters[GameOperationParameterKey.Body]);
			_controller.ResponsePartyCreate(partyCreateBody);
		}
		else if (response.ReturnCode == (short)OperationReturnCode.PartyNameDuplicated)	//파티명이 중복됩니다.
		{
			_controller.PartyException(1);
		}
	}
}
