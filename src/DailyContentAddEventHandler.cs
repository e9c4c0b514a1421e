/// <summary>
/// Handles a daily content add server event by unpacking its body from parameter 1. It passes the
/// body's date, daily quest and suppression quest fields as separate arguments to the game UI
/// controller.
/// </summary>
public class DailyContentAddEventHandler : PhotonEventHandler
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

	public DailyContentAddEventHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
	{
		UnityEngine.Debug.Log("DailyContentAddEventHandler::OnHandleEvent : " + eventData.Code);
		ClientCommon.ServerEventBody.SEBDailyContentAddEventBody sEBDailyContentAddEventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBDailyContentAddEventBody>((byte[])eventData.Parameters[(byte)1]);
		// Only these three fields are forwarded, not the body object itself.
		_controller.EventDailyContentAdd(sEBDailyContentAddEventBody.date, sEBDailyContentAddEventBody.dailyQuest, sEBDailyContentAddEventBody.suppressionQuest);
	}
}
