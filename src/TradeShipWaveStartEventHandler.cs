/*
 * Photon event handler for the trade ship wave start event. It logs the event code, deserializes
 * the DATA parameter as a step-start body and forwards it to ReceiveTradeShipStepStartEvent, doing
 * nothing further when Controller is not a TradeShipController.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class TradeShipWaveStartEventHandler : PhotonEventHandler
{
	public TradeShipWaveStartEventHandler(TradeShipController controller)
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
		UnityEngine.Debug.Log("TradeShipWaveStartEventHandler :: " + eventData.Code); 
		TradeShipController controller = (Controller as TradeShipController);

		if (controller != null)
		{
			SEBTradeShipStepStartEventBody body = (SEBTradeShipStepStartEventBody)Body.DeserializeRaw<SEBTradeShipStepStartEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);

			controller.ReceiveTradeShipStepStartEvent(body);
		}
	}
}
