/*
 * Holds the continent id reported when leaving the cursed dock.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBCursedDockExitEventBody : Body
	{
		public int continentId;
	}
}
