/*
 * Handles the reply to the player's trade accept request. On Success the Body bytes are
 * deserialized into a TradeAcceptResponseBody, and ResponseTradeAccept is called without
 * arguments, so the controller learns only that the request succeeded. Failures are logged only.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class TradeAcceptHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    // 생성자
    public TradeAcceptHandler(GameUIController controller) : base(null)
    {
        _controller = controller;
    }

    // Override
    // Code
    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.OperationCode.TradeAccept;
        }
    }

    // OnHandleResponse
    public override void OnHandleResponse(OperationResponse response)
    {
        // The log records the return code and the debug message for every reply, successful or
        // not.
        Debug.Log("tradeAccept::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (short)ProtocolCode.ReturnCode.Success)
        {
            TradeAcceptResponseBody body = Body.DeserializeRaw<TradeAcceptResponseBody>((byte[])response.Parameters[(byte)ParameterKey.ParameterCode.Body]);
            _controller.ResponseTradeAccept();
        }
        else
        {
            
        }
    }
}
