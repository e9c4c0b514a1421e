/*
 * Holds the story dungeon monster instances array for the boss battle.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBStoryDungeonBossBattleStartEventBody : Body
	{
		public PDStoryDungeonMonsterInstance[] monsters;
	}
}
