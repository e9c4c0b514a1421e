/*
 * Handles the matching ranker list reply for the field of honor. The deserialized body goes to the
 * controller on success, and any other return code is only logged.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class FieldOfHonorMatchingRankerListHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public FieldOfHonorMatchingRankerListHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.FIELDOFHONOR_MATCHING_RANKER_LIST; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("FieldOfHonorMatchingRankerListHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // On success the BODY parameter must be present as a byte array; the indexer and cast have
        // no guard.
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)
        {
            var body = Body.DeserializeRaw<CommandBody.FieldOfHonorMatchingRankerListResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            _controller.ResponseFieldOfHonorMatchingRankerList(body);
        }
    }
}
