/*
 * Pairs a party member id with its changed position.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBPartyMemberPositionChangedEventBody : Body
	{
		public int memberId;
		public PDVector3 position;
	}
}
