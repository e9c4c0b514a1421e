/*
 * Holds the sky dungeon monster instances array for the boss battle.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBSkyDungeonBossBattleStartEventBody : Body
	{
		public PDSkyDungeonMonsterInstance[] monsters;
	}
}
