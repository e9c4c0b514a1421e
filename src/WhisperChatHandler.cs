/*
 * Passes the return code of a whisper chat reply straight to the controller, without reading any
 * payload.
 */
using ExitGames.Client.Photon;
using UnityEngine;

public class WhisperChatHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public WhisperChatHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log((object)("WhisperChatHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage));
		// Every code, success or failure, reaches ResponseWhisperChat, so the controller decides
		// what each code means.
		_controller.ResponseWhisperChat(response.ReturnCode);
	}
}
