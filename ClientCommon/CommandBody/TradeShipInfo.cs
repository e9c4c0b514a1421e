/*
 * The trade ship info request is empty; the reply has a play count, an abnormal-play flag and two
 * best records.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class TradeShipInfoCommandBody : Body
	{
	}

	public class TradeShipInfoResponseBody : Body
	{
		public bool abnormalPlayRewarded;
		public PDTradeShipBestRecord bestRecord;
		public PDTradeShipBestRecord myBestRecord;
		public int playCount;
	}
}
