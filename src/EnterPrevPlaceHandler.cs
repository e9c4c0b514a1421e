/*
 * Processes the server's response to an enter-previous-place operation. It logs the return code
 * and message, then hands the deserialized body from parameter 2 to the in-game controller
 * whenever that body is present.
 */
using ExitGames.Client.Photon;

public class EnterPrevPlaceHandler : PhotonOperationHandler
{
	public EnterPrevPlaceHandler(InGameController controller) : base(controller)
	{
	}

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"EnterPrevPlaceHandler::OnHandleResponse : ",
			response.ReturnCode,
			":",
			response.DebugMessage
		}));
		// Unlike the other operation handlers here, this one does not test the return code. The
		// body is processed whenever parameter 2 holds a value.
		if (response.Parameters[2] != null)
		{
			// The controller comes from base.Listener through an as-cast, so a listener of another
			// type skips the body.
			InGameController inGameController = base.Listener as InGameController;
			if (inGameController != null)
			{
				byte[] data = (byte[])response.Parameters[2];
				ClientCommon.CommandBody.EnterPrevPlaceResponseBody enterPrevPlaceResponseBody = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.EnterPrevPlaceResponseBody>(data);
				inGameController.ReceiveEnterPrevPlace(enterPrevPlaceResponseBody);
			}
		}
	}
}
