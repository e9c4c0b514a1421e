/*
 * Empty command; the response returns the caller's hero, a continent id, reward exp and gold as
 * longs, and an int point.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class AnkouTombAbandonCommandBody : Body
	{
	}

	public class AnkouTombAbandonResponseBody : Body
	{
		public PDAccountHero myAccountHero;
		public int continentId;
		public long rewardExp;
		public long rewardOwnGold;
		public int point;
	}
}
