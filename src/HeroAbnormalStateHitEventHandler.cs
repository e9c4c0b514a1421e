/*
 * Passes a server event for a hero hit by an abnormal state to the in-game controller. The byte
 * payload under event parameter 1 is deserialized and forwarded unchanged.
 */
using ExitGames.Client.Photon;

public class HeroAbnormalStateHitEventHandler : PhotonEventHandler
{
    public HeroAbnormalStateHitEventHandler(InGameController controller) : base(controller)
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
        InGameController controller = base.Listener as InGameController;
        // A null result from the as-cast means another listener type, and the event is dropped.
        if (controller != null)
        {
            byte[] data = (byte[])eventData.Parameters[1];
            ClientCommon.ServerEventBody.SEBHeroAbnormalStateHitEventBody serverEvent = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBHeroAbnormalStateHitEventBody>(data);
            controller.ReceiveHeroAbnormalStateHit(serverEvent);
        }
    }
}
