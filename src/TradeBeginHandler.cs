/*
 * Handles the reply to the player's trade begin request. Success calls ResponseTradeBegin with no
 * arguments. On failure, the switch turns each of six listed return codes into a number passed to
 * TradeExceptionMessage; codes it does not list produce no call. The numbers 1, 2, 3, 4, 8 and 9
 * are shared with the other trade handlers, so renumbering inside TradeExceptionMessage affects
 * all of them.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class TradeBeginHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    // 생성자
    public TradeBeginHandler(GameUIController controller) : base(null)
    {
        _controller = controller;
    }

    // Override
    // Code
    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.OperationCode.TradeBegin;
        }
    }

    // OnHandleResponse
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("tradeBegin::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (short)ProtocolCode.ReturnCode.Success)
        {
            TradeBeginResponseBody body = Body.DeserializeRaw<TradeBeginResponseBody>((byte[])response.Parameters[(byte)ParameterKey.ParameterCode.Body]);
            _controller.ResponseTradeBegin();
        }
        else
        {
            // For example, GoldIsNotEnough matches its case and calls TradeExceptionMessage(3),
            // while a return code outside these six leaves the switch without any call.
            switch (response.ReturnCode)
            {
                // 인벤토리 공간 없음.
                case (short)ProtocolCode.ReturnCode.InventoryIsFull:
                    _controller.TradeExceptionMessage(1);
                    break;
                // 회수할 무기 수량이 없음(악몽이벤트교환에 사용)
                case (short)ProtocolCode.ReturnCode.InsufficientCountInInventory:
                    _controller.TradeExceptionMessage(2);
                    break;
                // 교환에 필요한 Gold를 지불하기에 보유하고 있는 Gold수량이 부족함
                case (short)ProtocolCode.ReturnCode.GoldIsNotEnough:
                    _controller.TradeExceptionMessage(3);
                    break;
                // 인벤토리에서 교환하기로 선택한 무기가 존재하지 않음(악몽이벤트교환에 사용)
                case (short)ProtocolCode.ReturnCode.InvenItemDoesntExist:
                    _controller.TradeExceptionMessage(4);
                    break;
                // 'SuppressionQuest' 교환에 필요한 Action수량이 부족함
                case (short)ProtocolCode.ReturnCode.EventActionNotEnough:
                    _controller.TradeExceptionMessage(8);
                    break;
                // 'SuppressionQuest' 교환에 필요한 '자유여신 에레파의 정수' 버프가 없음
                case (short)ProtocolCode.ReturnCode.NotCheckBuff:
                    _controller.TradeExceptionMessage(9);
                    break;
            }
        }
    }
}
