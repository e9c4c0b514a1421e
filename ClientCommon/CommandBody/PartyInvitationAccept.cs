/*
 * Command sends a long partyInstanceId; the response returns autoAccept, distributionType,
 * masterId and a members array, the same fields as PartyMyParty's response.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class PartyInvitationAcceptCommandBody : Body
	{
		public long partyInstanceId;
	}

	public class PartyInvitationAcceptResponseBody : Body
	{
		public bool autoAccept;
		public int distributionType;
		public int masterId;
		public PDAccountHeroSimple[] members;
	}
}
