/*
 * Holds the camps and members arrays when the guild battlefield starts.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBGuildBattlefieldStartEventBody : Body
	{
		public PDGuildBattlefieldCamp[] camps;
		public PDGuildBattlefieldMember[] members;
	}
}
