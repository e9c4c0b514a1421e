/*
 * Boss annihilation exit body holding only a continentId.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBBossAnnihilationExitEventBody : Body
	{
		public int continentId;
	}
}
