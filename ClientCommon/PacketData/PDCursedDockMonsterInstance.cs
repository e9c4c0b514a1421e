/*
 * Adds an int monster type to the shared monster instance record.
 */
namespace ClientCommon.PacketData
{
	public class PDCursedDockMonsterInstance : PDMonsterInstance
	{
		public int monsterType;
	}
}
