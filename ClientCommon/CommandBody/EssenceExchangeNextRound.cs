/*
 * Request names a continentId; the reply returns nextRound with ownGold and unOwnGold values.
 */
namespace ClientCommon.CommandBody
{
	public class EssenceExchangeNextRoundCommandBody : Body
	{
		public int continentId;
	}

	public class EssenceExchangeNextRoundResponseBody : Body
	{
		public int nextRound;
		public long ownGold;
		public long unOwnGold;
	}
}
