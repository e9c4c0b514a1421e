/*
 * Request carries an accountHeroId; the reply body is empty.
 */
namespace ClientCommon.CommandBody
{
	public class GuildBanishCommandBody : Body
	{
		public int accountHeroId;
	}

	public class GuildBanishResponseBody : Body
	{
	}
}
