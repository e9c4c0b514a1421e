/*
 * Receives the server's party dungeon advertisement event, decodes its body and passes it to the
 * controller given at construction.
 */
using ClientCommon;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;
using UnityEngine;
			
public class PartyDungeonAdvertisementEventHandler : PhotonEventHandler
{
	private GameUIController _controller;
	
	public PartyDungeonAdvertisementEventHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	public override byte Code
	{
		get { return GameEvent.PartyDungeonAdvertisementEvent; }
	}
	
	/// <summary>
	/// SubCode only passes the base value through.
	/// </summary>
	public override int? SubCode
	{
		get { return base.SubCode; }
	}
	
	public override void OnHandleEvent(EventData eventData)
	{
		GameUIController controller = _controller;
		// When no controller was given, the event is dropped before its body is decoded.
		if (controller != null)
		{
			SEBPartyDungeonAdvertisementEventBody body = Body.DeserializeRaw<SEBPartyDungeonAdvertisementEventBody>((byte[]) eventData.Parameters[GameEventParameterKey.Body]);

			_controller.ResponsePartyDungeonAdvertisementEvent(body);
		}
	}
}
