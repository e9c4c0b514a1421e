/*
 * Receives a server-pushed guild banishment event, decodes its body from event parameter key 1 and
 * forwards it to ResponseGuildBanishedEvent. Decoding is skipped when the controller is null, so
 * only the log line runs.
 */
using UnityEngine;

using ClientCommon;
using ClientCommon.ServerEventBody;

public class GuildBanishedEventHandler : PhotonEventHandler
{
	private GameUIController _controller = null;
	
	public GuildBanishedEventHandler(GameUIController controller) : base(null) 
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
		Debug.Log("SEBGuildBanishedEventBody::OnHandleEvent : " + eventData.Code);
		
		if (_controller != null)
		{
			ClientCommon.ServerEventBody.SEBGuildBanishedEventBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBGuildBanishedEventBody>((byte[])eventData.Parameters[1]);
			_controller.ResponseGuildBanishedEvent(body);
		}
	}
}
