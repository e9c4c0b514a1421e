/*
 * Handles the server's reply to a withdrawal check by passing only the return code to the
 * controller.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class UserWithdrawalCheckHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public UserWithdrawalCheckHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log((object)("UserWithdrawalCheckHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage));
		// The payload is read before the return code is looked at, and there is no switch. This
		// deserialization therefore runs for every code, not only 0, and parameter key 2 must be
		// present in every reply.
		UserWithdrawalCheckResponseBody responseBody = Body.DeserializeRaw<UserWithdrawalCheckResponseBody>((byte[])response.Parameters[(byte)2]);
		_controller.ResponseUserWithdrawalCheck(response.ReturnCode);
	}
}
