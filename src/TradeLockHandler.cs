/*
 * Handles the reply to the player's trade lock request. Success deserializes the Body bytes and
 * then calls ResponseTradeLock with no arguments. The single handled failure, NotAcceptTrade,
 * calls TradeExceptionMessage(7). Any other failure code is only logged.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class TradeLockHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    // 생성자
    public TradeLockHandler(GameUIController controller) : base(null)
    {
        _controller = controller;
    }

    // Override
    // Code
    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.OperationCode.TradeLock;
        }
    }

    // OnHandleResponse
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("tradeLock::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (short)ProtocolCode.ReturnCode.Success)
        {
            TradeLockResponseBody body = Body.DeserializeRaw<TradeLockResponseBody>((byte[])response.Parameters[(byte)ParameterKey.ParameterCode.Body]);
            _controller.ResponseTradeLock();
        }
        else
        {
            // With one case, this switch acts as a single comparison against NotAcceptTrade.
            switch (response.ReturnCode)
            {
                case (short)ProtocolCode.ReturnCode.NotAcceptTrade:
                    _controller.TradeExceptionMessage(7);
                    break;
            }

        }
    }
}
