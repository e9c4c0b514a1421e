/*
 * Name-based form of GuildInvite: accountHeroName goes in, and the reply is empty.
 */
namespace ClientCommon.CommandBody
{
	public class GuildInviteByNameCommandBody : Body
	{
		public string accountHeroName;
	}

	public class GuildInviteByNameResponseBody : Body
	{
	}
}
