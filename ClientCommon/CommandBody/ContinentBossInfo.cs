/*
 * Command sends a continent id; the response returns a continent id and a spawned flag.
 */
namespace ClientCommon.CommandBody
{
	public class ContinentBossInfoCommandBody : Body
	{
		public int continentId;
	}

	public class ContinentBossInfoResponseBody : Body
	{
		public int continentId;
		public bool spawned;
	}
}
