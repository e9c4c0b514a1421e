/*
 * Reacts to the server's trade accept event. If the DATA parameter holds bytes, they are
 * deserialized into an SEBTradeAcceptEventBody. EventTradeAccept is then called with no arguments,
 * whether or not a payload arrived.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class TradeAcceptEventHandler : PhotonEventHandler
{
    GameUIController _controller;

    public TradeAcceptEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.EventCode.TradeAccept;
        }
    }

    public override int? SubCode
    {
        get { return base.SubCode; }
    }

    public override void OnHandleEvent(EventData eventData)
    {
        // The log appends the fixed value ParameterKey.ParameterCode.Body, not any data from the
        // event.
        Debug.Log("TradeAcceptEventHandler::OnHandleEvent : " + eventData.Code +
                    " ParameterCode.Body :: " + ParameterKey.ParameterCode.Body);

        if ((byte[])eventData.Parameters[(byte)ParameterKey.DATA] != null )
        {
            ClientCommon.ServerEventBody.SEBTradeAcceptEventBody serverEventBody
                = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBTradeAcceptEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);
        }

        // Sits outside the null test, so every accept event reaches the controller.
        _controller.EventTradeAccept();
    }
}
