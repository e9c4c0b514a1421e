/*
 * Handles the END_TRAINING reply. On success it notifies the controller through
 * ResponseEndTraining, which takes no arguments; any other return code is only logged.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class EndTrainingHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public EndTrainingHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.END_TRAINING; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("EndTrainingHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)
        {
            // The body is still read here, so a success reply lacking a BODY byte array fails
            // before the controller is notified.
            var body = Body.DeserializeRaw<CommandBody.EndTrainingResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            _controller.ResponseEndTraining();
        }
    }
}
