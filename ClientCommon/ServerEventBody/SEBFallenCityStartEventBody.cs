/*
 * Holds the monster instances array sent at fallen city start.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBFallenCityStartEventBody : Body
	{
		public PDMonsterInstance[] monsters;
	}
}
