/*
 * Forwards the member-point-changed event to ArenaController.ReceiveArenaMemberPointChanged after
 * deserializing the Data parameter, letting the controller update one member and re-rank the
 * scoreboard. If the base controller is not an ArenaController, the handler ignores the event.
 */
using ClientCommon;
using ClientCommon.ServerEventBody;

public class ArenaMemberPointChangedEventHandler : PhotonEventHandler
{
    public ArenaMemberPointChangedEventHandler(ArenaController controller)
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
                ClientCommon.Body.DeserializeRaw<SEBArenaMemberPointChangedEventBody>(
                    (byte[]) eventData.Parameters[(byte) ClientCommon.GenericParameterCode.Data]);

            controller.ReceiveArenaMemberPointChanged(body);
        }
    }
}
