/*
 * Handles the battle record list reply for the field of honor. On success the deserialized body is
 * passed to the controller; a failure reply leads only to the log line.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class FieldOfHonorBattleRecordListHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public FieldOfHonorBattleRecordListHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.FIELDOFHONOR_BATTLE_RECORD_LIST; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("FieldOfHonorBattleRecordListHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // The lookup and cast of BODY assume a success reply always includes it as a byte array.
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)
        {
            var body = Body.DeserializeRaw<CommandBody.FieldOfHonorBattleRecordListResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            _controller.ResponseFieldOfHonorBattleRecordList(body);
        }
        else
        {

        }
    }
}
