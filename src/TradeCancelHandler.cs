/*
 * Handles the reply to the player's trade cancel request. A Success response has its Body bytes
 * deserialized into a TradeCancelResponseBody, which is passed to ResponseTradeCancel. Any other
 * return code is only written to the log.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class TradeCancelHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    // 생성자
    public TradeCancelHandler(GameUIController controller) : base(null)
    {
        _controller = controller;
    }

    // Override
    // Code
    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.OperationCode.TradeCancel;
        }
    }

    // OnHandleResponse
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("tradeCancel::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (short)ProtocolCode.ReturnCode.Success)
        {
            TradeCancelResponseBody body = Body.DeserializeRaw<TradeCancelResponseBody>((byte[])response.Parameters[(byte)ParameterKey.ParameterCode.Body]);
            // Unlike the accept, begin and lock replies, this one hands the deserialized body to
            // the controller.
            _controller.ResponseTradeCancel(body);
        }
        else
        {
            
        }
    }
}
