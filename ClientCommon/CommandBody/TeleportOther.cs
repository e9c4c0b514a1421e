/*
 * Carries a cross-continent teleport request (continent, position, Y rotation) and a reply listing
 * the heroes, monsters, drop objects and statues present there.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class TeleportOtherCommandBody : Body
	{
		public int continentId;
		public PDVector3 position;
		public float rotationY;
	}

	public class TeleportOtherResponseBody : Body
	{
		public PDAccountHero[] accountHeroes;
		public PDArenaStatue arenaStatue;
		public PDDropObject[] dropObjects;
		public PDGuildBattlefieldStatue guildBattlefieldStatue;
		public PDMonsterInstance[] monsters;
		public PDAccountHero myAccountHero;
	}
}
