/*
 * Handles the reply to a suppression quest round completion. On Success the Body parameter is
 * deserialized into a SuppressionQuestRoundCompleteResponseBody and passed to
 * ResponseSuppressionQuestRoundComplete. Other return codes are logged and nothing else happens.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class SuppressionQuestRoundCompleteHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    // 생성자
    public SuppressionQuestRoundCompleteHandler(GameUIController controller) : base(null)
    {
        _controller = controller;
    }

    // Override
    // Code
    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.OperationCode.SuppressionQuestRoundComplete;
        }
    }

    // OnHandleResponse
    public override void OnHandleResponse(OperationResponse response)
    {
        // The log line carries the return code and the server's debug message, and it is the only
        // trace a failed response leaves.
        Debug.Log("SuppressionQuestRoundComplete::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (short)ProtocolCode.ReturnCode.Success)
        {
            SuppressionQuestRoundCompleteResponseBody body = Body.DeserializeRaw<SuppressionQuestRoundCompleteResponseBody>((byte[])response.Parameters[(byte)ParameterKey.ParameterCode.Body]);
            _controller.ResponseSuppressionQuestRoundComplete(body);
        }
        else
        {

        }
    }
}
