/*
 * Adds no fields, so its wire data is exactly that of PDMonsterInstance.
 */
namespace ClientCommon.PacketData
{
	public class PDExpDungeonMonsterInstance : PDMonsterInstance
	{
	}
}
