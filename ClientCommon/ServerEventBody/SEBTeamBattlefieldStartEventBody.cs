/*
 * Holds the team battlefield member array at start.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBTeamBattlefieldStartEventBody : Body
	{
		public PDTeamBattlefieldMember[] members;
	}
}
