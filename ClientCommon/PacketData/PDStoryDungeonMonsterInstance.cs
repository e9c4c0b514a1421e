/*
 * Adds nothing: story dungeon monsters use the PDMonsterInstance data unchanged.
 */
namespace ClientCommon.PacketData
{
	public class PDStoryDungeonMonsterInstance : PDMonsterInstance
	{
	}
}
