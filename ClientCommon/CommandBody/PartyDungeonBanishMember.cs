/*
 * Command sends an int targetMemberId; the response declares no fields.
 */
namespace ClientCommon.CommandBody
{
	public class PartyDungeonBanishMemberCommandBody : Body
	{
		public int targetMemberId;
	}

	public class PartyDungeonBanishMemberResponseBody : Body
	{
	}
}
