/*
 * Command sends an int accountHeroId; the response returns autoAccept, distributionType and a long
 * partyInstanceId.
 */
namespace ClientCommon.CommandBody
{
	public class PartyInviteCommandBody : Body
	{
		public int accountHeroId;
	}

	public class PartyInviteResponseBody : Body
	{
		public bool autoAccept;
		public int distributionType;
		public long partyInstanceId;
	}
}
