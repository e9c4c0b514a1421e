/*
 * Relays a server complete-landing event to the in-game controller. The byte payload under event
 * parameter 1 is turned into its typed body and handed over as is.
 */
using ExitGames.Client.Photon;

public class CompleteLandingEventHandler : PhotonEventHandler
{
    public CompleteLandingEventHandler(InGameController controller) : base(controller)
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
        InGameController inGameController = base.Listener as InGameController;
        // When the listener is not an InGameController the as-cast yields null, and nothing is
        // deserialized or forwarded.
        if (inGameController != null)
        {
            byte[] data = (byte[])eventData.Parameters[1];
            ClientCommon.ServerEventBody.SEBCompleteLandingEventBody serverEvent = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBCompleteLandingEventBody>(data);
            inGameController.ReceiveCompleteLandingEvent(serverEvent);
        }
    }
}
