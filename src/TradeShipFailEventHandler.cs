/*
 * Photon event handler for the trade ship fail event. It logs the event code, deserializes the
 * DATA parameter's bytes and forwards the body to ReceiveTradeShipFailEvent, or drops the event
 * when Controller is not a TradeShipController.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class TradeShipFailEventHandler : PhotonEventHandler
{
	public TradeShipFailEventHandler(TradeShipController controller)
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
		Debug.Log("TradeShipFailEventHandler :: " + eventData.Code);
		TradeShipController controller = (Controller as TradeShipController);

		if (controller != null)
		{
			SEBTradeShipFailEventBody body = (SEBTradeShipFailEventBody)Body.DeserializeRaw<SEBTradeShipFailEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);

			controller.ReceiveTradeShipFailEvent(body);
		}
    }
}
