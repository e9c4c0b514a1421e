/*
 * Passes a server costume-changed event to the in-game controller. The byte payload under event
 * parameter 1 is deserialized into its typed body and handed over whole.
 */
using ExitGames.Client.Photon;

public class CostumeChangedEventHandler : PhotonEventHandler
{
    public CostumeChangedEventHandler(InGameController controller) : base(controller)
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
        // A listener that is not an InGameController makes the as-cast return null, and the event
        // is ignored.
        if (inGameController != null)
        {
            byte[] data = (byte[])eventData.Parameters[1];
            ClientCommon.ServerEventBody.SEBCostumeChangedEventBody serverEvent = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBCostumeChangedEventBody>(data);
            inGameController.ReceiveCostumeChangedEvent(serverEvent);
        }
    }
}
