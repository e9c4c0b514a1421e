/*
 * Forwards a server guild-battlefield winner-change event to the in-game controller. When a
 * winning guild is set, it also asks the controller to show that guild's name under a text fetched
 * from the config dictionary.
 */
using ExitGames.Client.Photon;

public class GuildBattlefieldWinnerChangeEventHandler : PhotonEventHandler
{
    public GuildBattlefieldWinnerChangeEventHandler(InGameController controller) : base(controller)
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
            // Event parameter 1 holds the serialized body as a byte array.
            byte[] data = (byte[])eventData.Parameters[1];
            ClientCommon.ServerEventBody.SEBGuildBattlefieldWinnerChangeEventBody serverEvent = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBGuildBattlefieldWinnerChangeEventBody>(data);
            inGameController.ReceiveGuildBattlefieldWinnerChangeEvent(serverEvent);
            // Guid.Empty means there is no winning guild. The change is still forwarded, but no
            // winner is displayed.
            if (serverEvent.guildId != System.Guid.Empty)
            {
                // The first argument is dictionary text looked up by key, and the second is the
                // guild name from the event body.
                inGameController.DisplayWinner(Config.instance.Dic["SYSTEM_NAME_0032"], serverEvent.guildName);
            }
        }
    }
}
