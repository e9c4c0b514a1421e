/*
 * Reacts to a server event about a duplicated login by deserializing its body and calling the
 * controller's EventLoginDuplicatedEvent.
 */
using ClientCommon;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class UserLoginDuplicatedEventHandler : PhotonEventHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public override int? SubCode
	{
		get
		{
			return base.SubCode;
		}
	}

	public UserLoginDuplicatedEventHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override void OnHandleEvent(EventData eventData)
	{
		// Event payloads sit under parameter key 1, whereas operation responses in these handlers
		// use key 2.
		byte[] raw = (byte[])eventData.Parameters[(byte)1];
		Body.DeserializeRaw<SEBUserLoginDuplicatedEventBody>(raw);
		// The controller method takes no arguments, so nothing from the event body reaches it.
		_controller.EventLoginDuplicatedEvent();
	}
}
