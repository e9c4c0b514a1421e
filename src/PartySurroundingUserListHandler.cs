/*
 * Handles the reply listing nearby users. OK decodes the body for
 * ResponsePartySurroundingUserList, and any other code is only logged.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class PartySurroundingUserListHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public PartySurroundingUserListHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return Operations.PartySurroundingUserList; }
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("PartySurroundingUserListHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		if (response.ReturnCode == (short)OperationReturnCode.OK) //성공
		{
			// The body parameter is cast to byte[] and decoded only in this branch, so failure
			// replies may omit it.
			PartySurroundingUserListResponseBody  partySurroundingUserListBody = Body.DeserializeRaw<PartySurroundingUserListResponseBody>((byte[])response.Parameters[GameOperationParameterKey.Body]);
			_controller.ResponsePartySurroundingUserList(partySurroundingUserListBody);
		}
	}
}
