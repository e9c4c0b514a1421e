/*
 * Empty command whose response reports an int hp and a continent id.
 */
namespace ClientCommon.CommandBody
{
	public class AbyssTowerExitCommandBody : Body
	{
	}

	public class AbyssTowerExitResponseBody : Body
	{
		public int hp;
		public int continentId;
	}
}
