/*
 * Photon event handler for the trade ship exit event. It logs the event code, deserializes the
 * DATA parameter and passes only the body's continentId to ResponseTradeShipExit. Nothing is
 * forwarded when Controller is not a TradeShipController.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class TradeShipExitEventHandler : PhotonEventHandler
{
	public TradeShipExitEventHandler(TradeShipController controller)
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
		Debug.Log("TradeShipExitEventHandler :: " + eventData.Code);
		TradeShipController controller = (Controller as TradeShipController);

		if (controller != null)
		{
			SEBTradeShipExitEventBody body = (SEBTradeShipExitEventBody)Body.DeserializeRaw<SEBTradeShipExitEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);

			if (controller != null)
				controller.ResponseTradeShipExit(body.continentId);
			else
				Debug.Log("Receive Failed : TradeShipController is NULL");
		}
	}
}
