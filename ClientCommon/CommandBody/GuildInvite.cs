/*
 * Request carries an accountHeroId; the reply body is empty.
 */
namespace ClientCommon.CommandBody
{
	public class GuildInviteCommandBody : Body
	{
		public int accountHeroId;
	}

	public class GuildInviteResponseBody : Body
	{
	}
}
