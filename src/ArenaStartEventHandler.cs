/*
 * Handles the arena start event. It raises the arena PlayCount, lets
 * ArenaController.ReceiveArenaStart retag opponents and show the ranked members, and then raises
 * the daily-activity counter whose ObjectType is 14. Both counters change only when the base
 * controller is an ArenaController.
 */
using ClientCommon;
using ClientCommon.ServerEventBody;

public class ArenaStartEventHandler : PhotonEventHandler
{
    public ArenaStartEventHandler(ArenaController controller)
        : base(controller)
    {
    }

    public override byte Code
    {
        get { return 0; }
    }

    public override int? SubCode
    {
        get { return base.SubCode; }
    }

    public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
    {
        ArenaController controller = _controller as ArenaController;
        if (controller != null)
        {
            var body =
                ClientCommon.Body.DeserializeRaw<SEBArenaStartEventBody>(
                    (byte[]) eventData.Parameters[(byte) ClientCommon.GenericParameterCode.Data]);

            Config.instance.Arena.PlayCount++;

            controller.ReceiveArenaStart();

            Config.instance.DailyActiveEntryList.Find(a => a.ObjectType == 14).CurrentObjectCount++;
        }
    }
}
