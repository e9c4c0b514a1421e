/*
 * Pairs the wave number with that wave's monster instances array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBExpDungeonWaveStartEventBody : Body
	{
		public PDExpDungeonMonsterInstance[] monsters;
		public int wave;
	}
}
