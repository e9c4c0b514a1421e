/*
 * Command sends a long partyInstanceId; the response declares no fields.
 */
namespace ClientCommon.CommandBody
{
	public class PartyInvitationRejectCommandBody : Body
	{
		public long partyInstanceId;
	}

	public class PartyInvitationRejectResponseBody : Body
	{
	}
}
