/*
 * Turns a pushed chat event into a Chat object for GameUIController. The event's data parameter is
 * deserialized as SEBChatEventBody. Its type, sender, target, message and attached item list are
 * copied field by field into a new Chat, which is passed to EventChat.
 */
using ClientCommon;
using ClientCommon.ServerEventBody;

public class ChatEventHandler : PhotonEventHandler
{
	private GameUIController _controller;
	
	public ChatEventHandler (GameUIController controller) : base (null) {
		_controller = controller;
	}

	public override byte Code {
		get {
			return Protocol.CHAT_EVENT;
		}
	}

	public override int? SubCode {
		get {
			return base.SubCode;
		}
	}

	public override void OnHandleEvent (ExitGames.Client.Photon.EventData eventData)
	{
		UnityEngine.Debug.Log ("ChatEventHandler::OnHandleEvent : " + eventData.Code );
		ClientCommon.ServerEventBody.SEBChatEventBody body = ClientCommon.Body.DeserializeRaw<SEBChatEventBody> ((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);

		// Sender and target fields are copied as received; no checks or filtering happen here.
		_controller.EventChat (new Chat() {
			ChatType = body.chatType,
			SenderAccountHeroId = body.senderAccountHeroId,
			SenderNicName = body.senderNicName,
			Message = body.message,
			TargetAccountHeroId = body.targetAccountHeroId,
			TargetNicName = body.targetNicName,
			ChatItemList = body.chatItemList
		});
	}

}
