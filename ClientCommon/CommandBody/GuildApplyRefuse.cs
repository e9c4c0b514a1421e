/*
 * Request carries only an accountHeroId; the reply body is empty.
 */
namespace ClientCommon.CommandBody
{
	public class GuildApplyRefuseCommandBody : Body
	{
		public int accountHeroId;
	}

	public class GuildApplyRefuseResponseBody : Body
	{
	}
}
