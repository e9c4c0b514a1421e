/*
 * Reacts to the server's trade delete-inventory event. The DATA parameter is deserialized into an
 * SEBTradeDeleteInventoryEventBody and passed to EventDeleteInventory. The payload is read without
 * a null test and handed over whole.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class TradeDeleteInventoryEventHandler : PhotonEventHandler
{
    GameUIController _controller;

    public TradeDeleteInventoryEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.EventCode.TradeDeleteInventory;
        }
    }

    public override int? SubCode
    {
        get { return base.SubCode; }
    }

    public override void OnHandleEvent(EventData eventData)
    {
        Debug.Log("TradeDeleteInventoryEventHandler::OnHandleEvent : " + eventData.Code +
                    " ParameterCode.Body :: " + ParameterKey.ParameterCode.Body);

        ClientCommon.ServerEventBody.SEBTradeDeleteInventoryEventBody serverEventBody
                = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBTradeDeleteInventoryEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);

        // The controller method is named EventDeleteInventory, without the Trade prefix the other
        // trade events use.
        _controller.EventDeleteInventory(serverEventBody);
    }
}
