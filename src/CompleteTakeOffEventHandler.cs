/*
 * Relays a server complete-takeoff event to the in-game controller. The byte payload under event
 * parameter 1 is deserialized into its typed body and forwarded unchanged.
 */
using ExitGames.Client.Photon;

public class CompleteTakeOffEventHandler : PhotonEventHandler
{
    public CompleteTakeOffEventHandler(InGameController controller) : base(controller)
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
        // An as-cast miss yields null, which drops the event silently.
        if (inGameController != null)
        {
            byte[] data = (byte[])eventData.Parameters[1];
            ClientCommon.ServerEventBody.SEBCompleteTakeOffEventBody serverEvent = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBCompleteTakeOffEventBody>(data);
            inGameController.ReceiveCompleteTakeOffEvent(serverEvent);
        }
    }
}
