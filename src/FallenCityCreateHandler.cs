/*
 * Handles the fallen city create reply for the game UI. The base gets no controller, so the result
 * goes only to the stored GameUIController.
 */
using ClientCommon;
using ExitGames.Client.Photon;

public class FallenCityCreateHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public FallenCityCreateHandler(GameUIController controller)
        : base(null)
	{
		// This field is the only route to the UI, since the base was built with null.
		_controller = controller;
	}

	public override byte Code {
		get {
			return (byte) ClientCommandName.CLIENT_COMMAND_FALLENCITY_CREATE;
		}
	}

	public override void OnHandleResponse (OperationResponse response)
	{
		if (response.ReturnCode == (short)ErrorCode.Success)
		{
			var body = Body.DeserializeRaw<CommandBody.FallenCityCreateResponseBody>((byte[])response.Parameters[(byte)ParameterCode.CommandBodyData]);
			_controller.ResponseFallenCityCreate(body, response.ReturnCode);

		}
		else
		{
			// On failure the body is null and only the return code is passed, so
			// ResponseFallenCityCreate must accept a null body.
			_controller.ResponseFallenCityCreate(null, response.ReturnCode);
		}
	}
}
