/*
 * Holds the name of the hero who rejected the invitation.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBPartyInvitationRejectEventBody : Body
	{
		public string accountHeroName;
	}
}
