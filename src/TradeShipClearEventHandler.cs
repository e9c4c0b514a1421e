/*
 * Photon event handler for the trade ship clear event. It logs the event code, deserializes the
 * DATA parameter, and marks the selected character's main quest objective complete when that quest
 * targets the trade ship continent. It then forwards the body to TradeShipController.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class TradeShipClearEventHandler : PhotonEventHandler
{
	public TradeShipClearEventHandler(TradeShipController controller)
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
		Debug.Log("TradeShipClearEventHandler :: " + eventData.Code);
		TradeShipController controller = (Controller as TradeShipController);

		if (controller != null)
		{
			SEBTradeShipClearEventBody body = (SEBTradeShipClearEventBody)Body.DeserializeRaw<SEBTradeShipClearEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);

			// 클라이언트에 강제로 퀘스트 완료
			if (Config.instance.SelectedPlayCharacter.MainQuest != null && Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId == (int)ContinentId.TRADE_SHIP)
			{
				// A null MainQuest or one aimed at another continent is left unchanged, and the
				// flag is set before the controller handles the event.
				Config.instance.SelectedPlayCharacter.MainQuest.ObjectiveCompleted = true;
			}
			
			controller.ReceiveTradeShipClearEvent(body);			
		}
	}
}
