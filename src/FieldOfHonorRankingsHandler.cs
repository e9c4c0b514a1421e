/*
 * Handles the field of honor rankings reply. On success the deserialized body is handed to the
 * controller; failure codes lead only to the log line.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class FieldOfHonorRankingsHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public FieldOfHonorRankingsHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.FIELDOFHONOR_RANKINGS; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("FieldOfHonorRankingsHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // A success reply must include BODY as a byte array, because it is indexed and cast
        // directly.
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)
        {
            var body = Body.DeserializeRaw<CommandBody.FieldOfHonorRankingsResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            _controller.ResponseFieldOfHonorRankings(body);
        }
        else
        {

        }
    }
}
