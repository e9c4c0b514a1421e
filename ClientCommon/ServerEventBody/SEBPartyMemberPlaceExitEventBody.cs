/*
 * Holds the member id of a member leaving the place.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBPartyMemberPlaceExitEventBody : Body
	{
		public int memberId;
	}
}
