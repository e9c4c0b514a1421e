/*
 * Empty command; the response holds two separate arrays of PDLevelRanking and
 * PDRankingEquippedGear values.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class LevelRankingsCommandBody : Body
	{
	}

	public class LevelRankingsResponseBody : Body
	{
		public PDLevelRanking[] levelRankings;
		public PDRankingEquippedGear[] rankingEquippedGear;
	}
}
