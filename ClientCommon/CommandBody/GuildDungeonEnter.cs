/*
 * Request gives a long instanceId, the type GuildDungeonInfo returns; the reply returns heroes,
 * monsters and myAccountHero.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class GuildDungeonEnterCommandBody : Body
	{
		public long instanceId;
	}

	public class GuildDungeonEnterResponseBody : Body
	{
		public PDAccountHero[] accountHeroes;
		public PDMonsterInstance[] monsters;
		public PDAccountHero myAccountHero;
	}
}
