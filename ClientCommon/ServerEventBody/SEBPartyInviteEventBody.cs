/*
 * Gives the inviting master's id and name along with the party instance id.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBPartyInviteEventBody : Body
	{
		public int masterId;
		public string masterName;
		public long partyInstanceId;
	}
}
