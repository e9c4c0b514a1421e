/*
 * Handles the server event reporting an arena statue change. The raw bytes under event parameter
 * key 1 are deserialized into an arena statue change body and handed to the town controller; the
 * event is ignored when the owning controller is not a TownController.
 */
using ClientCommon;
using ExitGames.Client.Photon;

public class ArenaStatueChangeEventHandler : PhotonEventHandler
{
    public ArenaStatueChangeEventHandler(TownController controller) : base(controller) { }

    public override byte Code
    {
        get { return 0; }
    }

    /// <summary>
    /// Passes the base sub-code through unchanged.
    /// </summary>
    public override int? SubCode
    {
        get { return base.SubCode; }
    }

    public override void OnHandleEvent(EventData eventData)
    {
        TownController controller = Controller as TownController;
        if (controller != null)
        {
            ServerEventBody.SEBArenaStatueChangeEventBody eventBody = Body.DeserializeRaw<ServerEventBody.SEBArenaStatueChangeEventBody>((byte[])eventData.Parameters[(byte)1]);
            controller.ReceiveArenaStatueChange(eventBody);
        }
    }
}
