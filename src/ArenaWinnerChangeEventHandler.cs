/*
 * Forwards a server arena winner-change event to the in-game controller. When a winner is set, it
 * also asks the controller to show that winner's name under a text looked up from the config
 * dictionary.
 */
using ExitGames.Client.Photon;

public class ArenaWinnerChangeEventHandler : PhotonEventHandler
{
    public ArenaWinnerChangeEventHandler(InGameController controller) : base(controller)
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
        if (inGameController != null)
        {
            // Event parameter 1 carries the serialized body; the cast expects a byte array there.
            byte[] data = (byte[])eventData.Parameters[1];
            ClientCommon.ServerEventBody.SEBArenaWinnerChangeEventBody serverEvent = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBArenaWinnerChangeEventBody>(data);
            inGameController.ReceiveArenaWinnerChangeEvent(serverEvent);
            // A winnerId of zero means no winner to announce. The controller still receives the
            // change, but DisplayWinner is skipped.
            if (serverEvent.winnerId != 0)
            {
                // The first argument is text fetched by key from Config.instance.Dic, and the
                // second is the winner name carried in the event body.
                inGameController.DisplayWinner(Config.instance.Dic["SYSTEM_NAME_0036"], serverEvent.name);
            }
        }
    }
}
