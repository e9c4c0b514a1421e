/*
 * Empty command; the response returns only an int continentId.
 */
namespace ClientCommon.CommandBody
{
	public class SkyDungeonExitCommandBody : Body
	{
	}

	public class SkyDungeonExitResponseBody : Body
	{
		public int continentId;
	}
}
