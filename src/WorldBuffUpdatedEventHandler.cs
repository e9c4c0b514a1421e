/*
 * Handles a server event reporting a world buff update. It deserializes the event body and hands
 * it to the controller.
 */
using ClientCommon;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class WorldBuffUpdatedEventHandler : PhotonEventHandler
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

	public WorldBuffUpdatedEventHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}

	public override void OnHandleEvent(EventData eventData)
	{
		// The log line shows the event code rather than a return code, because events carry no
		// return code.
		Debug.Log((object)("WorldBuffUpdatedEventHandler::OnHandleEvent : " + eventData.Code));
		// Event bodies are read from parameter key 1, unlike the key 2 used by operation
		// responses.
		byte[] raw = (byte[])eventData.Parameters[(byte)1];
		SEBWorldBuffUpdatedEventBody eventBody = Body.DeserializeRaw<SEBWorldBuffUpdatedEventBody>(raw);
		_controller.EventWorldBuffUpdated(eventBody);
	}
}
