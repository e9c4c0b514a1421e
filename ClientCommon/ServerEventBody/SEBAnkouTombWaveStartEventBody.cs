/*
 * Wave start body: the wave number and its PDAnkouTombMonsterInstance array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBAnkouTombWaveStartEventBody : Body
	{
		public PDAnkouTombMonsterInstance[] monsters;
		public int wave;
	}
}
