/*
 * Handles the reply to the fallen city abandon command. On success it deserializes the body and
 * hands it to the FallenCityController, which updates the UI and loads the destination scene.
 */
using ExitGames.Client.Photon;
using UnityEngine;
using ClientCommon;

public class FallenCityAbandonHandler : PhotonOperationHandler
{
    /// <summary>
    /// The owning controller, kept typed so no cast is needed when the reply arrives.
    /// </summary>
    private FallenCityController _controller;

    public override byte Code
    {
        get { return (byte)ClientCommandName.CLIENT_COMMAND_FALLENCITY_ABANDON; }
    }

    public FallenCityAbandonHandler(FallenCityController controller)
        : base(controller)
    {
        _controller = controller;
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("FallenCityAbandonHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // Only ErrorCode.Success reaches the controller. Any other code is logged and no scene
        // load starts.
        if (response.ReturnCode == (short)ClientCommon.ErrorCode.Success)
        {
            var body = Body.DeserializeRaw<CommandBody.FallenCityAbandonResponseBody>((byte[])response.Parameters[(byte)ParameterCode.CommandBodyData]);
            _controller.ReceiveFallenCityAbandonCommand(body); ;
        }
        else
        {
            // Error
        }
    }
}
