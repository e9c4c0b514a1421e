/*
 * Deserializes the arena victory event from the Data parameter and passes it to
 * ArenaController.ReceiveArenaVictory, which copies the results onto the character and applies any
 * winner buff. Nothing happens when the base controller is not an ArenaController.
 */
using ClientCommon;
using ClientCommon.ServerEventBody;

public class ArenaVictoryEventHandler : PhotonEventHandler
{
    public ArenaVictoryEventHandler(ArenaController controller)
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
                ClientCommon.Body.DeserializeRaw<SEBArenaVictoryEventBody>(
                    (byte[]) eventData.Parameters[(byte) ClientCommon.GenericParameterCode.Data]);

            controller.ReceiveArenaVictory(body);       
        }
    }
}
