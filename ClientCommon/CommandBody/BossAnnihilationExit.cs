/*
 * Empty command whose response reports a continent id and hp.
 */
namespace ClientCommon.CommandBody
{
	public class BossAnnihilationExitCommandBody : Body
	{
	}

	public class BossAnnihilationExitResponseBody : Body
	{
		public int continentId;
		public int hp;
	}
}
