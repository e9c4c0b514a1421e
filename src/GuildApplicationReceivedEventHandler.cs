/*
 * Receives a server-pushed guild event, decodes its body from event parameter key 1 and forwards
 * it to ResponseGuildApplicationReceivedEvent. The null test on the controller means that, without
 * one, the event is only logged and never decoded.
 */
using UnityEngine;

using ClientCommon;
using ClientCommon.ServerEventBody;

	
public class GuildApplicationReceivedEventHandler : PhotonEventHandler
{
	private GameUIController _controller = null;
	
	public GuildApplicationReceivedEventHandler(GameUIController controller) : base(null) 
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return (byte)0; }
	}
	
	// 서브 이벤트 코드
	public override int? SubCode
	{
		get { return base.SubCode; }
	}
	
	public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
	{
		// The log prefix is the body type name, not this class name.
		Debug.Log("SEBGuildApplicationReceivedEventBody::OnHandleEvent : " + eventData.Code);
		
		
		if (_controller != null)
		{
			ClientCommon.ServerEventBody.SEBGuildApplicationReceivedEventBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBGuildApplicationReceivedEventBody>((byte[])eventData.Parameters[1]);
			_controller.ResponseGuildApplicationReceivedEvent(body);
		}
	}
}
