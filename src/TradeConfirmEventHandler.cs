/*
 * Receives the server's trade confirm event. When the DATA parameter holds bytes, they are
 * deserialized into an SEBTradeConfirmEventBody. The controller is not called, and the log line is
 * written for every event, with or without a payload.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class TradeConfirmEventHandler : PhotonEventHandler
{
    GameUIController _controller;

    public TradeConfirmEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.EventCode.TradeConfirm;
        }
    }

    public override int? SubCode
    {
        get { return base.SubCode; }
    }

    public override void OnHandleEvent(EventData eventData)
    {
        Debug.Log("TradeConfirmEventHandler::OnHandleEvent : " + eventData.Code +
                    " ParameterCode.Body :: " + ParameterKey.ParameterCode.Body);

        // The byte[] cast and null test keep DeserializeRaw from being called without a payload.
        if ((byte[])eventData.Parameters[(byte)ParameterKey.DATA] != null)
        {
            ClientCommon.ServerEventBody.SEBTradeConfirmEventBody serverEventBody
                = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBTradeConfirmEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);
        }
    }
}
