/*
 * Reacts to the server's trade cancel event. When the DATA parameter holds bytes, they are
 * deserialized into an SEBTradeCancelEventBody and passed to EventTradeCancel. When it is null,
 * EventTradeCancel is still called, with null, so the controller is told of the cancel in both
 * cases and has to handle a missing body.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class TradeCancelEventHandler : PhotonEventHandler
{
    GameUIController _controller;

    public TradeCancelEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.EventCode.TradeCancel;
        }
    }

    public override int? SubCode
    {
        get { return base.SubCode; }
    }

    public override void OnHandleEvent(EventData eventData)
    {
        Debug.Log("TradeCancelEventHandler::OnHandleEvent : " + eventData.Code +
                    " ParameterCode.Body :: " + ParameterKey.ParameterCode.Body);

        // The cast to byte[] and the null test decide which of the two EventTradeCancel calls
        // runs.
        if ((byte[])eventData.Parameters[(byte)ParameterKey.DATA] != null)
        {
            ClientCommon.ServerEventBody.SEBTradeCancelEventBody serverEventBody
                = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBTradeCancelEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);

            _controller.EventTradeCancel(serverEventBody);
        }
        else
        {
            _controller.EventTradeCancel(null);
        }

    }
}
