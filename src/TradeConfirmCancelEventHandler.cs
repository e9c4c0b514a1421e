/*
 * Receives the server's trade confirm-cancel event. When the DATA parameter holds bytes, they are
 * deserialized into an SEBTradeConfirmCancelEventBody. Neither the body nor the event is passed to
 * the controller.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class TradeConfirmCancelEventHandler : PhotonEventHandler
{
    GameUIController _controller;

    public TradeConfirmCancelEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.EventCode.TradeConfirmCancel;
        }
    }

    public override int? SubCode
    {
        get { return base.SubCode; }
    }

    public override void OnHandleEvent(EventData eventData)
    {
        // Written for every event, whether or not a payload follows.
        Debug.Log("TradeConfirmCancelEventHandler::OnHandleEvent : " + eventData.Code +
                    " ParameterCode.Body :: " + ParameterKey.ParameterCode.Body);

        if ((byte[])eventData.Parameters[(byte)ParameterKey.DATA] != null)
        {
            ClientCommon.ServerEventBody.SEBTradeConfirmCancelEventBody serverEventBody
                = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBTradeConfirmCancelEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);
        }
    }
}
