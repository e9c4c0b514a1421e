/*
 * Pairs a member id with its position on entering a place.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBPartyMemberPlaceEnterEventBody : Body
	{
		public int memberId;
		public PDVector3 position;
	}
}
