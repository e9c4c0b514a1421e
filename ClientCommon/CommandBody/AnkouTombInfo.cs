/*
 * Empty command; the response reports a play count, a rewarded flag, and two PDAnkouTombBestRecord
 * values, bestRecord and myBestRecord, of the same type.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class AnkouTombInfoCommandBody : Body
	{
	}

	public class AnkouTombInfoResponseBody : Body
	{
		public int playCount;
		public bool abnormalPlayRewarded;
		public PDAnkouTombBestRecord bestRecord;
		public PDAnkouTombBestRecord myBestRecord;
	}
}
