/*
 * Handles the reply to the player's trade register-gold request. Success calls
 * ResponseTradeRegisterGold with no arguments. NotAcceptTrade and OverTradeGold both call
 * TradeExceptionMessage(7), so the two codes report through the same argument. Other failure codes
 * produce no call.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class TradeRegisterGoldHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    // 생성자
    public TradeRegisterGoldHandler(GameUIController controller) : base(null)
    {
        _controller = controller;
    }

    // Override
    // Code
    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.OperationCode.TradeRegisterGold;
        }
    }

    // OnHandleResponse
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("tradeRegisterGold::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (short)ProtocolCode.ReturnCode.Success)
        {
            TradeRegisterGoldResponseBody body = Body.DeserializeRaw<TradeRegisterGoldResponseBody>((byte[])response.Parameters[(byte)ParameterKey.ParameterCode.Body]);
            _controller.ResponseTradeRegisterGold();
        }
        else
        {
            // Only these two codes are matched; any other failure code leaves the switch without
            // calling the controller.
            switch (response.ReturnCode)
            {
                case (short)ProtocolCode.ReturnCode.NotAcceptTrade:
                    _controller.TradeExceptionMessage(7);
                    break;
                case (short)ProtocolCode.ReturnCode.OverTradeGold:
                    _controller.TradeExceptionMessage(7);
                    break;
            }
        }
    }
}
