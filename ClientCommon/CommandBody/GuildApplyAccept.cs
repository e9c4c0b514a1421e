/*
 * Request names an accountHeroId; the reply body has no fields.
 */
namespace ClientCommon.CommandBody
{
	public class GuildApplyAcceptCommandBody : Body
	{
		public int accountHeroId;
	}

	public class GuildApplyAcceptResponseBody : Body
	{
	}
}
