/*
 * Photon event handler for trade ship point acquisition. It logs the event code, deserializes the
 * DATA parameter's bytes and forwards the body to ReceiveTradeShipPointAcquisitionEvent. If
 * Controller is not a TradeShipController, only the log line runs.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class TradeShipPointAcquisitionEventHandler : PhotonEventHandler
{
	public TradeShipPointAcquisitionEventHandler(TradeShipController controller)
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
		UnityEngine.Debug.Log("TradeShipPointAcquisitionEventHandler :: " + eventData.Code);
		TradeShipController controller = (Controller as TradeShipController);

		if (controller != null)
		{
			SEBTradeShipPointAcquisitionEventBody body = (SEBTradeShipPointAcquisitionEventBody)Body.DeserializeRaw<SEBTradeShipPointAcquisitionEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);

			controller.ReceiveTradeShipPointAcquisitionEvent(body);
		}
	}
}
