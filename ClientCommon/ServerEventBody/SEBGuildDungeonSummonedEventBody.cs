/*
 * Holds the array of monster instances summoned in the guild dungeon.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBGuildDungeonSummonedEventBody : Body
	{
		public PDMonsterInstance[] monsters;
	}
}
