/*
 * Empty command whose response reports a continent id.
 */
namespace ClientCommon.CommandBody
{
	public class CursedDockExitCommandBody : Body
	{
	}

	public class CursedDockExitResponseBody : Body
	{
		public int continentId;
	}
}
