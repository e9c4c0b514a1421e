/*
 * Routes the server's duplicate-login event to the intro controller. Code reports the generic
 * server event code and SubCode defers to the base. OnHandleEvent deserializes the body, then
 * calls EventLoginDuplicatedEvent.
 */
using ClientCommon;
using ClientCommon.ServerEventBody;

public class LoginDuplicatedEventHandler : PhotonEventHandler
{
	private IntroController _controller;
	public LoginDuplicatedEventHandler(IntroController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.EventCode.ServerEvent;
		}
	}

	public override int? SubCode
	{
		get
		{
			return base.SubCode;
		}
	}

	public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
	{
		SEBUserLoginDuplicatedEventBody body = Body.DeserializeRaw<SEBUserLoginDuplicatedEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBody]);
        _controller.EventLoginDuplicatedEvent();
	}
}
