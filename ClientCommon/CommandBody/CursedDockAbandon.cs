/*
 * Empty command whose response reports a continent id.
 */
namespace ClientCommon.CommandBody
{
	public class CursedDockAbandonCommandBody : Body
	{
	}

	public class CursedDockAbandonResponseBody : Body
	{
		public int continentId;
	}
}
