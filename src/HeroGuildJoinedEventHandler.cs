/*
 * Handles the server event for the hero joining a guild. Each event is logged with its code. Only
 * when a controller is set is the DATA parameter deserialized and forwarded, and SubCode only
 * returns the base value.
 */
using UnityEngine;
using ClientCommon.ServerEventBody;
using ClientCommon;

public class HeroGuildJoinedEventHandler : PhotonEventHandler {
	
	GameUIController _controller;
	
	
	public HeroGuildJoinedEventHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code
	{
		get{ return GameEventCode.HeroGuildJoined; }
	}
	
	
	
	public override int? SubCode
	{
		get
		{
			return base.SubCode;
		}
	}
	
	
	
	public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData){
		
		Debug.Log("SEBHeroGuildJoinedEventBody::OnHandleEvent : " + eventData.Code);
		
		// With a null controller, the body is never deserialized and the event ends after the log
		// line.
		if(_controller != null){
			SEBHeroGuildJoinedEventBody body = Body.DeserializeRaw<SEBHeroGuildJoinedEventBody>((byte[])eventData.Parameters[ParameterKey.DATA]);
			_controller.ResponseHeroGuildJoinedEvent (body);
		}

	}
}
