/*
 * Handles the reply to the player's trade confirm request. Success calls ResponseTradeConfirm with
 * no arguments. Three failure codes become TradeExceptionMessage calls: NotAcceptTrade gives 7,
 * TradeIsCompleted gives 4 and TradeIsCancelled gives 5. Other codes produce no call.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class TradeConfirmHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    // 생성자
    public TradeConfirmHandler(GameUIController controller) : base(null)
    {
        _controller = controller;
    }

    // Override
    // Code
    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.OperationCode.TradeConfirm;
        }
    }

    // OnHandleResponse
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("tradeConfirm::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (short)ProtocolCode.ReturnCode.Success)
        {
            TradeConfirmResponseBody body = Body.DeserializeRaw<TradeConfirmResponseBody>((byte[])response.Parameters[(byte)ParameterKey.ParameterCode.Body]);
            _controller.ResponseTradeConfirm();
        }
        else
        {
            switch (response.ReturnCode)
            {
                case (short)ProtocolCode.ReturnCode.NotAcceptTrade:
                    _controller.TradeExceptionMessage(7);
                    break;
                case (short)ProtocolCode.ReturnCode.TradeIsCompleted:
                    // TradeBeginHandler passes the same number 4 for InvenItemDoesntExist, so both
                    // return codes reach TradeExceptionMessage with the same argument.
                    _controller.TradeExceptionMessage(4);
                    break;
                case (short)ProtocolCode.ReturnCode.TradeIsCancelled:
                    _controller.TradeExceptionMessage(5);
                    break;
            }

        }
    }
}
