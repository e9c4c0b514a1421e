/*
 * Handles the reply to the trade delete-inventory request. On Success the Body parameter is
 * deserialized into a TradeDeleteInventoryResponseBody and passed to ResponseTradeDeleteInventory.
 * On failure, NotAcceptTrade and OfferInvalidItem both call TradeExceptionMessage(7), so the
 * argument alone does not tell them apart. Other codes give no call.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class TradeDeleteInventoryHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    // 생성자
    public TradeDeleteInventoryHandler(GameUIController controller) : base(null)
    {
        _controller = controller;
    }

    // Override
    // Code
    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.OperationCode.TradeDeleteInventory;
        }
    }

    // OnHandleResponse
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("tradeDeleteInventory::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (short)ProtocolCode.ReturnCode.Success)
        {
            TradeDeleteInventoryResponseBody body = Body.DeserializeRaw<TradeDeleteInventoryResponseBody>((byte[])response.Parameters[(byte)ParameterKey.ParameterCode.Body]);
            // Passes the body on, unlike the lock and register-gold replies, which call their
            // controller method without one.
            _controller.ResponseTradeDeleteInventory(body);
        }
        else
        {
            switch (response.ReturnCode)
            {
                case (short)ProtocolCode.ReturnCode.NotAcceptTrade:
                    _controller.TradeExceptionMessage(7);
                    break;
                case (short)ProtocolCode.ReturnCode.OfferInvalidItem:
                    _controller.TradeExceptionMessage(7);
                    break;
            }

        }
    }
}
