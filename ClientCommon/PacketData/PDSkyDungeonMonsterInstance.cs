/*
 * Adds nothing: sky dungeon monsters use the PDMonsterInstance data unchanged.
 */
namespace ClientCommon.PacketData
{
	public class PDSkyDungeonMonsterInstance : PDMonsterInstance
	{
	}
}
