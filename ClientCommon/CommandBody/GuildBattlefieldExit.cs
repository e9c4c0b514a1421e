/*
 * Request is empty; the reply returns continentId and hp.
 */
namespace ClientCommon.CommandBody
{
	public class GuildBattlefieldExitCommandBody : Body
	{
	}

	public class GuildBattlefieldExitResponseBody : Body
	{
		public int continentId;
		public int hp;
	}
}
