/*
 * Holds the member id of the party member leaving.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBPartyMemberExitEventBody : Body
	{
		public int memberId;
	}
}
