/*
 * Reacts to the trade rejection server event, which arrives under the shared server event code and
 * is told apart by its sub-code. The event body is deserialized only when it is present. The
 * controller's trade reject handler then runs in either case and receives none of the body's data.
 */
using ClientCommon;
using UnityEngine;

public class TradeRejectEventHandler : PhotonEventHandler
{
	private GameUIController _controller;

	public TradeRejectEventHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}


	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.EventCode.Server;
		}
	}
	
	/// <summary>
	/// Many server events share Code; this sub-code is what selects the trade rejection one.
	/// </summary>
	public override int? SubCode
	{
		get
		{
			return (int)ServerEventCode.TradeReject;
		}
	}
	
	public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
	{
		Debug.Log("TradeRejectEventHandler::OnHandleEvent : " + eventData.Code + " ParameterCode.Body :: " + ParameterCode.Body);

		if( (byte[])eventData.Parameters[ (byte)ParameterCode.EventBody ] != null )
		{
			ServerEventBody.SEBTradeRejectEventBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<ServerEventBody.SEBTradeRejectEventBody>( (byte[])eventData.Parameters[ (byte)ParameterCode.EventBody  ] );
		}
		_controller.EventTradeReject();
	}
}
