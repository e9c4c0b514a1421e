/*
 * Turns a server achievement-acquisition event into a controller call: the byte payload under
 * event parameter 1 is deserialized into its typed body, and that body is passed on as a whole.
 */
using ExitGames.Client.Photon;

public class AchieveAcquisitionEventHandler : PhotonEventHandler
{
	public AchieveAcquisitionEventHandler(InGameController controller) : base(controller)
	{
	}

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

	public override void OnHandleEvent(EventData eventData)
	{
		// The as-cast gives null for any other listener type, so the event is then dropped with no
		// error.
		InGameController inGameController = base.Listener as InGameController;
		if (inGameController != null)
		{
			byte[] array = (byte[])eventData.Parameters[1];
			ClientCommon.ServerEventBody.SEBAchieveAcquisitionEventBody sEBAchieveAcquisitionEventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBAchieveAcquisitionEventBody>(array);
			inGameController.ReceiveAchieveAcquisition(sEBAchieveAcquisitionEventBody);
		}
	}
}
