/*
 * Holds one monster instance record being added.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBMonsterAddEventBody : Body
	{
		public PDMonsterInstance monster;
	}
}
