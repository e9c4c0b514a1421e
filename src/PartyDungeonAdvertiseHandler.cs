/*
 * Handles the reply to a party dungeon advertisement request and always calls
 * ResponsePartyDungeonAdvertise exactly once: with the decoded body when the code is OK, and with
 * null for every other code.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class PartyDungeonAdvertiseHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public PartyDungeonAdvertiseHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return Operations.PartyDungeonAdvertise; }
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("PartyDungeonAdvertiseHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		if (response.ReturnCode == (short)OperationReturnCode.OK) //성공
		{
			PartyDungeonAdvertiseResponseBody partyDungeonAdvertiseBody = Body.DeserializeRaw<PartyDungeonAdvertiseResponseBody>((byte[])response.Parameters[GameOperationParameterKey.Body]);
			_controller.ResponsePartyDungeonAdvertise(partyDungeonAdvertiseBody);
		}
		else
		{
			// No failure code reaches the controller, so it must treat a null body as the failure
			// case.
			_controller.ResponsePartyDungeonAdvertise(null);
		}
	}
}
