/*
 * Handles the reply listing nearby parties. An OK reply's body is decoded and handed to
 * ResponsePartySurroundingPartyList, and any failure code is logged without a controller call.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class PartySurroundingPartyListHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public PartySurroundingPartyListHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return Operations.PartySurroundingPartyList; }
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("PartySurroundingPartyListHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		// The OK branch is the only one that calls the controller; unlike the advertise handler,
		// no null body is sent on failure.
		if (response.ReturnCode == (short)OperationReturnCode.OK) //성공
		{
			PartySurroundingPartyListResponseBody  partySurroundingPartyListBody = Body.DeserializeRaw<PartySurroundingPartyListResponseBody>((byte[])response.Parameters[GameOperationParameterKey.Body]);
			_controller.ResponsePartySurroundingPartyList(partySurroundingPartyListBody);
		}
	}
}
