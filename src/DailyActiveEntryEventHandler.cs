/// <summary>
/// Deserializes a daily active entry server event from parameter 1 and passes it straight to the
/// game UI controller.
/// </summary>
public class DailyActiveEntryEventHandler : PhotonEventHandler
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

	public DailyActiveEntryEventHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
	{
		UnityEngine.Debug.Log("DailyActiveEntryEventHandler::OnHandleEvent : " + eventData.Code);
		// Events carry their body in parameter 1, whereas the operation replies in these handlers
		// use parameter 2.
		ClientCommon.ServerEventBody.SEBDailyActiveEntryEventBody response = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBDailyActiveEntryEventBody>((byte[])eventData.Parameters[(byte)1]);
		_controller.EventDailyActiveEntry(response);
	}
}
