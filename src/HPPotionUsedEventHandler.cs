/*
 * Handles the server event sent when an HP potion is used. The event body is deserialized from the
 * DATA parameter and passed straight to the controller. There is no return code to check and no
 * log line, and SubCode only returns the base value.
 */
using UnityEngine;
using ClientCommon.ServerEventBody;
using ClientCommon;

public class HPPotionUsedEventHandler : PhotonEventHandler {

	GameUIController _controller;
	public HPPotionUsedEventHandler(GameUIController controller) : base(null){
		_controller = controller;
	}
	
	
	public override byte Code
	{
		get{ return GameEventCode.HPPotionUsed; }
	}
	
	public override int? SubCode
	{
		get
		{
			return base.SubCode;
		}
	}
	
	public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData){		
		SEBHPPotionUsedEventBody body = Body.DeserializeRaw<SEBHPPotionUsedEventBody>((byte[])eventData.Parameters[ParameterKey.DATA]);
		
		_controller.EventHPPotionUsed(body);
	}
}
