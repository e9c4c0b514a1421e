/*
 * Empty command; the response returns autoAccept, distributionType, masterId and members, the same
 * fields as PartyInvitationAccept's response.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class PartyMyPartyCommandBody : Body
	{
	}

	public class PartyMyPartyResponseBody : Body
	{
		public bool autoAccept;
		public int distributionType;
		public int masterId;
		public PDAccountHeroSimple[] members;
	}
}
