/*
 * Relays a server guild-dungeon summoned event. The byte payload under event parameter 1 is
 * deserialized and passed to a GuildDungeonController, not to the in-game controller the other
 * handlers use.
 */
using ExitGames.Client.Photon;

public class GuildDungeonSummonedEventHandler : PhotonEventHandler
{
	public GuildDungeonSummonedEventHandler(GuildDungeonController controller) : base(controller)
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
		GuildDungeonController guildDungeonController = base.Listener as GuildDungeonController;
		// The event is ignored unless the listener is a GuildDungeonController, because the
		// as-cast yields null for other types.
		if (guildDungeonController != null)
		{
			byte[] array = (byte[])eventData.Parameters[1];
			ClientCommon.ServerEventBody.SEBGuildDungeonSummonedEventBody sEBGuildDungeonSummonedEventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBGuildDungeonSummonedEventBody>(array);
			guildDungeonController.ReceiveGuildDungeonSummonedEvent(sEBGuildDungeonSummonedEventBody);
		}
	}
}
