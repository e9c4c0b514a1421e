/*
 * Reacts to the server's trade begin event. The DATA parameter is deserialized into an
 * SEBTradeBeginEventBody and passed to EventTradeBegin on the controller. Unlike the accept and
 * lock events, the payload is read without a null test and handed over whole.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class TradeBeginEventHandler : PhotonEventHandler
{
    GameUIController _controller;

    public TradeBeginEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.EventCode.TradeBegin;
        }
    }

    public override int? SubCode
    {
        get { return base.SubCode; }
    }

    public override void OnHandleEvent(EventData eventData)
    {
        Debug.Log("TradeBeginEventHandler::OnHandleEvent : " + eventData.Code +
                    " ParameterCode.Body :: " + ParameterKey.ParameterCode.Body);

        ClientCommon.ServerEventBody.SEBTradeBeginEventBody serverEventBody
                = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBTradeBeginEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);

        _controller.EventTradeBegin(serverEventBody);
    }
}
