/*
 * Empty command; the response returns entryId, lastEntryId, isLastRankingFinal and a
 * PDSuperCashbackEventRanking array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class SuperCashbackEventInfoCommandBody : Body
	{
	}

	public class SuperCashbackEventInfoResponseBody : Body
	{
		public int entryId;
		public bool isLastRankingFinal;
		public int lastEntryId;
		public PDSuperCashbackEventRanking[] rankings;
	}
}
