/*
 * Empty command; the response returns continentId and hp.
 */
namespace ClientCommon.CommandBody
{
	public class TeamBattlefieldExitCommandBody : Body
	{
	}

	public class TeamBattlefieldExitResponseBody : Body
	{
		public int continentId;
		public int hp;
	}
}
