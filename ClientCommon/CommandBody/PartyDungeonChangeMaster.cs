/*
 * Command sends an int targetMemberId; the response body declares no fields.
 */
namespace ClientCommon.CommandBody
{
	public class PartyDungeonChangeMasterCommandBody : Body
	{
		public int targetMemberId;
	}

	public class PartyDungeonChangeMasterResponseBody : Body
	{
	}
}
