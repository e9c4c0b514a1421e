/*
 * Command sends an int reward exp type; the response returns the updated hero, a dia balance and
 * the reward exp as a long.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class AnkouTombReceiveAdditionalRewardCommandBody : Body
	{
		public int rewardExpType;
	}

	public class AnkouTombReceiveAdditionalRewardResponseBody : Body
	{
		public PDAccountHero accountHero;
		public int dia;
		public long rewardExp;
	}
}
