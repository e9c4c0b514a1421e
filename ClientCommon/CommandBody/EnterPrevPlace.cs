/*
 * Request is empty; the reply carries EnterPortal's scene lists but swaps myAccountHero for hp,
 * flying state, position and rotationY.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class EnterPrevPlaceCommandBody : Body
	{
	}

	public class EnterPrevPlaceResponseBody : Body
	{
		public PDAccountHero[] accountHeroes;
		public PDArenaStatue arenaStatue;
		public PDDropObject[] dropObjects;
		public PDGuildBattlefieldStatue guildBattlefieldStatue;
		public int hp;
		public bool isFlying;
		public PDMonsterInstance[] monsters;
		public PDVector3 position;
		public float rotationY;
	}
}
