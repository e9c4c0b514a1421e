/*
 * Empty command; the response returns one bool, ready, which the command does not send.
 */
namespace ClientCommon.CommandBody
{
	public class PartyDungeonMemberChangeReadyCommandBody : Body
	{
	}

	public class PartyDungeonMemberChangeReadyResponseBody : Body
	{
		public bool ready;
	}
}
