/*
 * Handles the reply to the player's request to cancel a trade confirmation. Success calls
 * ResponseTradeConfirmCancel without arguments. On failure, NotWaitingAccepted maps to
 * TradeExceptionMessage(6) and NotAcceptTrade maps to TradeExceptionMessage(7). That 7 is the same
 * number the confirm, lock, register-gold and delete-inventory handlers pass for NotAcceptTrade.
 * Other failure codes produce no message.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class TradeConfirmCancelHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    // 생성자
    public TradeConfirmCancelHandler(GameUIController controller) : base(null)
    {
        _controller = controller;
    }

    // Override
    // Code
    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.OperationCode.TradeConfirmCancel;
        }
    }

    // OnHandleResponse
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("tradeConfirmCancel::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (short)ProtocolCode.ReturnCode.Success)
        {
            TradeConfirmCancelResponseBody body = Body.DeserializeRaw<TradeConfirmCancelResponseBody>((byte[])response.Parameters[(byte)ParameterKey.ParameterCode.Body]);
            _controller.ResponseTradeConfirmCancel();
        }
        else
        {
            // Only these two codes are matched; any other failure code leaves the switch without
            // calling the controller.
            switch (response.ReturnCode)
            {
                case (short)ProtocolCode.ReturnCode.NotWaitingAccepted:
                    _controller.TradeExceptionMessage(6);
                    break;
                case (short)ProtocolCode.ReturnCode.NotAcceptTrade:
                    _controller.TradeExceptionMessage(7);
                    break;
            }

        }
    }
}
