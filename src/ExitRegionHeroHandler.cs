/*
 * Handles the server event reporting that a hero left the region. It deserializes the SubParameter
 * bytes into a hero-exit body and passes the hero id to the RegionController. Nothing happens if
 * the controller is not a RegionController.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;

public class ExitRegionHeroHandler : PhotonEventHandler {
	public ExitRegionHeroHandler(RegionController controller) : base(controller) {
	}
	
	public override byte Code {
		get {
			return 0;
		}
	}
	
	public override int? SubCode {
		get {
			return base.SubCode;
		}
	}
	
	public override void OnHandleEvent (EventData eventData) {
		RegionController controller = _controller as RegionController;
		
		if ( controller != null ) {
			ServerEventBody.SEBHeroExitEventBody body = Body.DeserializeRaw<ServerEventBody.SEBHeroExitEventBody> (
			                                           (byte[])eventData.Parameters[(byte)ParameterCode.SubParameter]);
			controller.ReceiveExitUser (body.accountHeroId);
		}
	}
}
