/*
 * Claims an additional trade ship reward of the given exp type; the reply returns the hero, dia
 * and exp.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class TradeShipReceiveAdditionalRewardCommandBody : Body
	{
		public int rewardExpType;
	}

	public class TradeShipReceiveAdditionalRewardResponseBody : Body
	{
		public PDAccountHero accountHero;
		public int dia;
		public long rewardExp;
	}
}
