/*
 * Passes the arena defeat event to the controller. The Data parameter is deserialized into an
 * SEBArenaDefeatEventBody and given to ReceiveArenaDefeat, which updates the character and shows
 * the fail screen. The event is dropped if the base controller is not an ArenaController.
 */
using ClientCommon;
using ClientCommon.ServerEventBody;

public class ArenaDefeatEventHandler : PhotonEventHandler
{
    public ArenaDefeatEventHandler(ArenaController controller)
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
                ClientCommon.Body.DeserializeRaw<SEBArenaDefeatEventBody>(
                    (byte[]) eventData.Parameters[(byte) ClientCommon.GenericParameterCode.Data]);

            controller.ReceiveArenaDefeat(body);      
        }
    }
}
