/*
 * Request is empty; the reply returns continentId and hp.
 */
namespace ClientCommon.CommandBody
{
	public class GuildDungeonExitCommandBody : Body
	{
	}

	public class GuildDungeonExitResponseBody : Body
	{
		public int continentId;
		public int hp;
	}
}
