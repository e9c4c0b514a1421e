/*
 * Holds one statue record for the changed statue.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBGuildBattlefieldStatueChangeEventBody : Body
	{
		public PDGuildBattlefieldStatue statue;
	}
}
