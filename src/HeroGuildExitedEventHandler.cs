/*
 * Handles the server event for the hero leaving a guild. Each event is logged with its code. Only
 * when a controller is set is the DATA parameter deserialized and passed on, and SubCode only
 * returns the base value.
 */
using UnityEngine;
using ClientCommon.ServerEventBody;
using ClientCommon;

public class HeroGuildExitedEventHandler : PhotonEventHandler {
	
	GameUIController _controller;
	
	
	public HeroGuildExitedEventHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	public override byte Code
	{
		get{ return GameEventCode.HeroGuildExited; }
	}
	
	
	
	public override int? SubCode
	{
		get
		{
			return base.SubCode;
		}
	}
	
	
	
	public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData){
		
		Debug.Log("SEBHeroGuildExitedEventBody::OnHandleEvent : " + eventData.Code);
		
		// With no controller, the body is never deserialized, so the event ends after the log
		// line.
		if(_controller != null){
			SEBHeroGuildExitedEventBody body = Body.DeserializeRaw<SEBHeroGuildExitedEventBody>((byte[])eventData.Parameters[ParameterKey.DATA]);
			
			_controller.ResponseHeroGuildExitedEvent (body);
		}
	}
}
