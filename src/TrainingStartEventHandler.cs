/*
 * Reacts to the training start server event, which is picked out from other server events by its
 * sub-code. The event body is deserialized, and then the controller's training start handler is
 * called without any of the body's data.
 */
using ClientCommon;
using UnityEngine;

public class TrainingStartEventHandler : PhotonEventHandler
{
	private GameUIController _controller;

	public TrainingStartEventHandler(GameUIController controller) : base(null)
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
	/// This sub-code separates training start from the other events that share the server event
	/// code.
	/// </summary>
	public override int? SubCode
	{
		get
		{
			return (int)ServerEventCode.TrainingStart;
		}
	}
	
	public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
	{
 		Debug.Log("TrainingStartEventHandler::OnHandleEvent : " + eventData.Code);

		ServerEventBody.SEBTrainingStartEventBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<ServerEventBody.SEBTrainingStartEventBody>( (byte[])eventData.Parameters[ (byte)ParameterCode.EventBody  ] );

        _controller.EventTrainingStart();
	}
}
