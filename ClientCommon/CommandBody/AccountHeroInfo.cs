/*
 * Command sends an account hero id; the response returns that hero's PDAccountHero record
 * alongside VIP level, a friend type, and friend, block and enemy counts as ints.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class AccountHeroInfoCommandBody : Body
	{
		public int accountHeroId;
	}

	public class AccountHeroInfoResponseBody : Body
	{
		public PDAccountHero accountHeroInfo;
		public int vipLevel;
		public int friendType;
		public int friendCount;
		public int blockCount;
		public int enemyCount;
	}
}
