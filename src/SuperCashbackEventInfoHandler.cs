/*
 * Handles the server's reply to the super cashback event info request. On a Success return code
 * the Body parameter bytes are deserialized into a SuperCashbackEventInfoResponseBody and passed
 * to the GameUIController. Any other return code is only logged.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class SuperCashbackEventInfoHandler : PhotonOperationHandler
{
    /// <summary>
    /// Set once in the constructor; every successful reply is forwarded to this controller.
    /// </summary>
    private GameUIController _controller;

    // 생성자
    public SuperCashbackEventInfoHandler(GameUIController controller) : base(null)
    {
        _controller = controller;
    }

    // Override
    // Code
    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.OperationCode.SuperCashbackEventInfo;
        }
    }

    // OnHandleResponse
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("SuperCashbackEventInfoHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (short)ProtocolCode.ReturnCode.Success)
        {
            // The Body entry is read from the Parameters dictionary under the Body key and cast to
            // byte[] before it is deserialized.
            SuperCashbackEventInfoResponseBody body = Body.DeserializeRaw<SuperCashbackEventInfoResponseBody>((byte[])response.Parameters[(byte)ParameterKey.ParameterCode.Body]);

            _controller.ReceiveSuperCashbackEventInfo(body);
        }
        else
        {

        }
    }
}
