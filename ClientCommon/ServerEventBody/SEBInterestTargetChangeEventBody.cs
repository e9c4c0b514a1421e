/*
 * Describes interest-area changes: added heroes, drop objects and monsters arrive as full records,
 * while removed ones arrive only as ids, int for heroes and long for the others.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBInterestTargetChangeEventBody : Body
	{
		public PDAccountHero[] addedAccountHeroes;
		public PDDropObject[] addedDropObjects;
		public PDMonsterInstance[] addedMonsters;
		public int[] removedAccountHeroes;
		public long[] removedDropObjects;
		public long[] removedMonsters;
	}
}
