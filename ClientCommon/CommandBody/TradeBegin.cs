/*
 * Starts a trade with the hero whose accountHeroId is given; the reply is empty.
 */
namespace ClientCommon.CommandBody
{
	public class TradeBeginCommandBody : Body
	{
		public int accountHeroId;
	}

	public class TradeBeginResponseBody : Body
	{
	}
}
