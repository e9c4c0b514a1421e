/*
 * Empty command whose response holds a single int, topRankingFloor.
 */
namespace ClientCommon.CommandBody
{
	public class AbyssTowerInfoCommandBody : Body
	{
	}

	public class AbyssTowerInfoResponseBody : Body
	{
		public int topRankingFloor;
	}
}
