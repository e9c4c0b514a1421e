using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	/// <summary>
	/// Pairs a hero snapshot with the point, exp and gold rewards, and declares an eventSubCode
	/// constant.
	/// </summary>
	public class SEBTradeShipFailEventBody : Body
	{
		public const short eventSubCode = 222;

		public PDAccountHero accountHero;
		public int point;
		public long rewardExp;
		public long rewardOwnGold;
	}
}
