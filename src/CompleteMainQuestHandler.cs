/*
 * Handles the reply to completing the current main quest. The data payload is deserialized before
 * the return code is examined, and only on OK is that body passed to ResponseCompleteMainQuest.
 * Two error codes each show a toast, one for no main quest in progress and one for an expired
 * quest. Other errors stay silent.
 */
using LitJson;
using ClientCommon;
using ClientCommon.CommandBody;

public class CompleteMainQuestHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	
	public CompleteMainQuestHandler (GameUIController controller) : base (null) {
		_controller = controller;
	}

	public override byte Code {
		get {
			return Protocol.COMPLETE_MAIN_QUEST;
		}
	}

	public override void OnHandleResponse (ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log ("CompleteMainQuestHandler::OnHandleResponse : " + response.ReturnCode  + ":" + response.DebugMessage);
		
		CompleteMainQuestResponseBody body = ClientCommon.Body.DeserializeRaw<CompleteMainQuestResponseBody> ((byte[])response.Parameters[(byte)Parameter.Data]);
		
		if (response.ReturnCode == (short)ReturnValue.OK) {
			_controller.ResponseCompleteMainQuest(body);
		} else {
			if((short)ReturnValue.Error_MainQuestInProgressIsNotExist == response.ReturnCode) {
				_controller._view.DisplayToastMessage(Config.instance.Dic["A21_TXT_066"] , 0, ToastPosition.Center);
			} else if((short)ReturnValue.Error_IsExpired == response.ReturnCode) {
				_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"] , 0, ToastPosition.Center);
			}
			
		}
	}
}
