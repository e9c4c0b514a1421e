/*
 * Holds the monster instance record entering the interest area.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBMonsterInterestAreaEnterEventBody : Body
	{
		public PDMonsterInstance monster;
	}
}
