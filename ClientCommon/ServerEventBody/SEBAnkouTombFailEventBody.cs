/*
 * Like the clear body without inventory slots or the random item: hero, point, exp and gold.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBAnkouTombFailEventBody : Body
	{
		public PDAccountHero accountHero;
		public int point;
		public long rewardExp;
		public long rewardOwnGold;
	}
}
