/*
 * Photon event handler for the trade ship start event. It deserializes the DATA parameter, but the
 * body is not passed on: ReceiveTradeShipStartEvent is called without arguments. The daily
 * activity entry for trade ships then has its current count raised by one.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class TradeShipStartEventHandler : PhotonEventHandler
{
    public TradeShipStartEventHandler(TradeShipController controller)
        : base(controller)
    {
    }

    public override byte Code
    {
        get { return (byte)ServerEventCode.GENERIC_EVENT; }
    }

    public override int? SubCode
    {
        get
        {
            return base.SubCode;
        }
    }

    public override void OnHandleEvent(EventData eventData)
    {
        UnityEngine.Debug.Log("TradeShipStartEventHandler :: " + eventData.Code);
        TradeShipController controller = (Controller as TradeShipController);

        if (controller != null)
        {
            SEBTradeShipStartEventBody body = (SEBTradeShipStartEventBody)Body.DeserializeRaw<SEBTradeShipStartEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);

            controller.ReceiveTradeShipStartEvent();

			// Runs after the controller call; if DailyActiveEntryList has no TRADESHIP entry, Find
			// returns null and the increment throws.
			Config.instance.DailyActiveEntryList.Find(a => a.ObjectType == (int)DailyActiveEntryObjectType.TRADESHIP).CurrentObjectCount++;
        }
    }
}
