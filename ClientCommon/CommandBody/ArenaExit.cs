/*
 * Empty command whose response reports hp and a continent id.
 */
namespace ClientCommon.CommandBody
{
	public class ArenaExitCommandBody : Body
	{
	}

	public class ArenaExitResponseBody : Body
	{
		public int hp;
		public int continentId;
	}
}
