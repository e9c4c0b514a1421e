/*
 * Abandoning the trade ship sends nothing; the reply carries continent, own hero, points and
 * rewards.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class TradeShipAbandonCommandBody : Body
	{
	}

	public class TradeShipAbandonResponseBody : Body
	{
		public int continentId;
		public PDAccountHero myAccountHero;
		public int point;
		public long rewardExp;
		public long rewardOwnGold;
	}
}
