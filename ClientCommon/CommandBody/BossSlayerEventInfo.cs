/*
 * Empty command; the response returns a final flag and an array of ranking entries.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class BossSlayerEventInfoCommandBody : Body
	{
	}

	public class BossSlayerEventInfoResponseBody : Body
	{
		public bool isFinal;
		public PDBossSlayerEventRanking[] rankings;
	}
}
