/*
 * Reacts to the training end server event, which is picked out from other server events by its
 * sub-code. The event body is deserialized, and then the controller's training end handler is
 * called without any of the body's data.
 */
using ClientCommon;
using UnityEngine;

public class TrainingEndEventHandler : PhotonEventHandler
{
	private GameUIController _controller;

	public TrainingEndEventHandler(GameUIController controller) : base(null)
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
	/// This sub-code separates training end from the other events that share the server event code.
	/// </summary>
	public override int? SubCode
	{
		get
		{
			return (int)ServerEventCode.TrainingEnd;
		}
	}
	
	public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
	{
		Debug.Log("TrainingEndEventHandler::OnHandleEvent : " + eventData.Code);

		ServerEventBody.SEBTrainingEndEventBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<ServerEventBody.SEBTrainingEndEventBody>( (byte[])eventData.Parameters[ (byte)ParameterCode.EventBody  ] );

        _controller.EventTrainingEnd();
	}
}
