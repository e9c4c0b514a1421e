/*
 * Request carries an accountHeroId; the reply body is empty.
 */
namespace ClientCommon.CommandBody
{
	public class GuildMandateCommandBody : Body
	{
		public int accountHeroId;
	}

	public class GuildMandateResponseBody : Body
	{
	}
}
