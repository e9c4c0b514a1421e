/*
 * Carries a same-continent teleport request and its reply, which sends only differences: full
 * records for added objects and bare ids for removed ones.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class TeleportSameCommandBody : Body
	{
		public PDVector3 position;
		public float rotationY;
	}

	public class TeleportSameResponseBody : Body
	{
		public PDAccountHero[] addedAccountHeroes;
		public PDDropObject[] addedDropObjects;
		public PDMonsterInstance[] addedMonsters;
		public int[] removedAccountHeroes;
		public long[] removedDropObjects;
		public long[] removedMonsters;
	}
}
