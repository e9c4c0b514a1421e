/*
 * Reacts to the server's trade register-inventory event. The DATA parameter is deserialized into
 * an SEBTradeRegisterInventoryEventBody and passed to EventTradeRegisterInventory. Like the begin,
 * register-gold and delete-inventory events, it has no branch for a null payload.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class TradeRegisterInventoryEventHandler : PhotonEventHandler
{
    GameUIController _controller;

    public TradeRegisterInventoryEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.EventCode.TradeRegisterInventory;
        }
    }

    public override int? SubCode
    {
        get { return base.SubCode; }
    }

    public override void OnHandleEvent(EventData eventData)
    {
        Debug.Log("TradeRegisterInventoryEventHandler::OnHandleEvent : " + eventData.Code +
                    " ParameterCode.Body :: " + ParameterKey.ParameterCode.Body);

        ClientCommon.ServerEventBody.SEBTradeRegisterInventoryEventBody serverEventBody
                = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBTradeRegisterInventoryEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);

        // The whole body is handed over, so the controller reads its fields itself.
        _controller.EventTradeRegisterInventory(serverEventBody);
    }
}
