/*
 * Holds a simple hero record for the entering member.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBPartyMemberEnterEventBody : Body
	{
		public PDAccountHeroSimple member;
	}
}
