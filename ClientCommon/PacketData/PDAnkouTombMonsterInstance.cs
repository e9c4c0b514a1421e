/*
 * Adds an int monster type to the shared monster instance record.
 */
namespace ClientCommon.PacketData
{
	public class PDAnkouTombMonsterInstance : PDMonsterInstance
	{
		public int monsterType;
	}
}
