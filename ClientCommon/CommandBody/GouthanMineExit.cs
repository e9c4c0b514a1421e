/*
 * Request is empty; the reply returns continentId and hp.
 */
namespace ClientCommon.CommandBody
{
	public class GouthanMineExitCommandBody : Body
	{
	}

	public class GouthanMineExitResponseBody : Body
	{
		public int continentId;
		public int hp;
	}
}
