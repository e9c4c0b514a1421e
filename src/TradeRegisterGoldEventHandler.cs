/*
 * Reacts to the server's trade register-gold event. The DATA parameter is deserialized into an
 * SEBTradeRegisterGoldEventBody, and the whole body is passed to EventTradeRegisterGold on the
 * controller.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class TradeRegisterGoldEventHandler : PhotonEventHandler
{
    GameUIController _controller;

    public TradeRegisterGoldEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.EventCode.TradeRegisterGold;
        }
    }

    public override int? SubCode
    {
        get { return base.SubCode; }
    }

    public override void OnHandleEvent(EventData eventData)
    {
        Debug.Log("TradeRegisterGoldEventHandler::OnHandleEvent : " + eventData.Code +
                    " ParameterCode.Body :: " + ParameterKey.ParameterCode.Body);

        // No null test guards this read, unlike the accept, cancel and lock events.
        ClientCommon.ServerEventBody.SEBTradeRegisterGoldEventBody serverEventBody
                = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBTradeRegisterGoldEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);

        _controller.EventTradeRegisterGold(serverEventBody);
    }
}
