/*
 * Handles the fallen city enter reply. Success passes the deserialized body and code to the game
 * UI controller, and failure returns the player to the previous place.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class FallenCityEnterHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public FallenCityEnterHandler(GameUIController controller)
        : base(null)
	{
		// The handler is built with a null base controller, so this field carries the reply to the
		// UI.
		_controller = controller;
	}

	public override byte Code {
		get {
			return (byte) ClientCommandName.CLIENT_COMMAND_FALLENCITY_ENTER;
		}
	}

	public override void OnHandleResponse (OperationResponse response)
	{
		Debug.Log("FallenCityEnterHandler : " + response.ReturnCode + " : " + response.DebugMessage);
		if (response.ReturnCode == (short)ErrorCode.Success)
		{
			var body = Body.DeserializeRaw<CommandBody.FallenCityEnterResponseBody>((byte[])response.Parameters[(byte)ParameterCode.CommandBodyData]);
			_controller.ResponseFallenCityEnter(body, response.ReturnCode);
		}
		else
		{
			// Any non-success code triggers this, and InGameController.Inst must be set at that
			// point or the call throws.
			InGameController.Inst.SendEnterPrevPlaceCommand();
		}
	}
}
