/*
 * Reacts to the server's trade complete event. When the DATA parameter holds bytes, an
 * SEBTradeCompleteEventBody is forwarded to EventTradeComplete; otherwise null is forwarded.
 * Either way the controller is called once per event.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class TradeCompleteEventHandler : PhotonEventHandler
{
    GameUIController _controller;

    public TradeCompleteEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.EventCode.TradeComplete;
        }
    }

    public override int? SubCode
    {
        get { return base.SubCode; }
    }

    public override void OnHandleEvent(EventData eventData)
    {
        Debug.Log("TradeAcceptEventHandler::OnHandleEvent : " + eventData.Code +
                    " ParameterCode.Body :: " + ParameterKey.ParameterCode.Body);

        // The null test runs before deserializing, so a missing payload never reaches
        // DeserializeRaw and instead leads to EventTradeComplete(null).
        if ((byte[])eventData.Parameters[(byte)ParameterKey.DATA] != null)
        {
            ClientCommon.ServerEventBody.SEBTradeCompleteEventBody serverEventBody
                = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBTradeCompleteEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);

            _controller.EventTradeComplete(serverEventBody);
        }
        else
        {
            _controller.EventTradeComplete(null);
        }
    }
}
