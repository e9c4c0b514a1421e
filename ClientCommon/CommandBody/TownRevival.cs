/*
 * Town revival takes no arguments; its reply carries the surrounding heroes, both statues and the
 * player's own hero.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class TownRevivalCommandBody : Body
	{
	}

	public class TownRevivalResponseBody : Body
	{
		public PDAccountHero[] accountHeroes;
		public PDArenaStatue arenaStatue;
		public PDGuildBattlefieldStatue guildBattlefieldStatue;
		public PDAccountHero myAccountHero;
	}
}
