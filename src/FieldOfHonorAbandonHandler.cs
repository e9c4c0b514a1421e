/*
 * Handles the reply to the FIELDOFHONOR_ABANDON command. Unlike most handlers here, it is bound to
 * a FieldOfHonorController rather than a GameUIController, and it passes the body to that
 * controller on success.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class FieldOfHonorAbandonHandler : PhotonOperationHandler
{
    private FieldOfHonorController _controller;
    public FieldOfHonorAbandonHandler(FieldOfHonorController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.FIELDOFHONOR_ABANDON; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("FieldOfHonorAbandonHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // Failure replies are only logged; on success BODY must be a byte array.
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)
        {
            var body = Body.DeserializeRaw<CommandBody.FieldOfHonorAbandonResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            _controller.ResponseFieldOfHonorAbandon(body);
        }
        else
        {

        }
    }
}
