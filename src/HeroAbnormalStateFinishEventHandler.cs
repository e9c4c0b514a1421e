/*
 * Passes a server event for a finished abnormal state on a hero to the in-game controller. The
 * byte payload under event parameter 1 is deserialized into its typed body and forwarded whole.
 */
using ExitGames.Client.Photon;

public class HeroAbnormalStateFinishEventHandler : PhotonEventHandler
{
    public HeroAbnormalStateFinishEventHandler(InGameController controller) : base(controller)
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
        // An as-cast miss yields null, which skips deserialization entirely.
        if (inGameController != null)
        {
            byte[] data = (byte[])eventData.Parameters[1];
            ClientCommon.ServerEventBody.SEBHeroAbnormalStateFinishedEventBody serverEvent = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBHeroAbnormalStateFinishedEventBody>(data);
            inGameController.ReceiveHeroAbnormalStateFinishEvent(serverEvent);
        }
    }
}
