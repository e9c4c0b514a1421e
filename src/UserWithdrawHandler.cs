/*
 * Handles the server's reply to a user withdraw request. Only return code 0 acts, by calling
 * ResponseUserWithdraw.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class UserWithdrawHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public UserWithdrawHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log((object)("UserWithdrawHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage));
		// Nonzero codes are only logged, so the controller is told nothing when the request fails.
		switch (response.ReturnCode)
		{
		case 0:
			UserWithdrawResponseBody responseBody = Body.DeserializeRaw<UserWithdrawResponseBody>((byte[])response.Parameters[(byte)2]);
			// No data is passed to the controller, only the fact that the request succeeded.
			_controller.ResponseUserWithdraw();
			break;
		}
	}
}
