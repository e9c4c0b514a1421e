/*
 * Passes a server mount-FP consumption event to the in-game controller. It does this by
 * deserializing the byte payload found under event parameter 1 into its typed body.
 */
using ExitGames.Client.Photon;

public class ConsumeMountFPEventHandler : PhotonEventHandler
{
    public ConsumeMountFPEventHandler(InGameController controller) : base(controller)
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
        // The as-cast yields null for any other listener type; the payload is then never read.
        if (inGameController != null)
        {
            byte[] data = (byte[])eventData.Parameters[1];
            ClientCommon.ServerEventBody.SEBConsumeMountFPEventBody serverEvent = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBConsumeMountFPEventBody>(data);
            inGameController.ReceiveConsumeMountFPEvent(serverEvent);
        }
    }
}
