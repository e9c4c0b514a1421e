/*
 * Reacts to the pet unparticipation server event, which is selected by its sub-code under the
 * shared server event code. The event body is deserialized and passed straight to the controller,
 * with no log line written first.
 */
using ClientCommon;
using UnityEngine;

public class UnParticipatePetEventHandler : PhotonEventHandler
{
	private GameUIController _controller;

	public UnParticipatePetEventHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	

	public override byte Code
	{
		get
		{
			return (byte)ClientCommon.EventCode.Server;
		}
	}
	
	/// <summary>
	/// Only server events carrying this sub-code are delivered to this handler.
	/// </summary>
	public override int? SubCode
	{
		get
		{
			return (int)ServerEventCode.UnParticipatePet;
		}
	}
	
	public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
	{
		ServerEventBody.SEBUnParticipatePetEventBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<ServerEventBody.SEBUnParticipatePetEventBody>( (byte[])eventData.Parameters[ (byte)ParameterCode.EventBody  ] );

        _controller.EventUnParticipatePet( body_deserialized_data );
	}
}
