/*
 * Gives the position where flight ended plus the added heroes, drop objects and monsters, with no
 * removed lists.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBMyEndFlyEventBody : Body
	{
		public PDAccountHero[] addedAccountHeroes;
		public PDDropObject[] addedDropObjects;
		public PDMonsterInstance[] addedMonsters;
		public PDVector3 position;
	}
}
