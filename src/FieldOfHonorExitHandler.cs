/*
 * Handles the FIELDOFHONOR_EXIT reply. It reports to a FieldOfHonorController, passing the
 * deserialized body on success; failure replies are only logged.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class FieldOfHonorExitHandler : PhotonOperationHandler
{
    private FieldOfHonorController _controller;
    public FieldOfHonorExitHandler(FieldOfHonorController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.FIELDOFHONOR_EXIT; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("FieldOfHonorExitHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // BODY is indexed without a check, so a success reply must contain it as a byte array.
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)
        {
            var body = Body.DeserializeRaw<CommandBody.FieldOfHonorExitResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            _controller.ResponseFieldOfHonorExit(body);
        }
        else
        {

        }
    }
}
