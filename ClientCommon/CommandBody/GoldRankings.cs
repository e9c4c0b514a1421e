/*
 * Request is empty; the reply returns goldRankings and rankingEquippedGear, which is singular
 * unlike FieldOfHonorRankings.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class GoldRankingsCommandBody : Body
	{
	}

	public class GoldRankingsResponseBody : Body
	{
		public PDGoldRanking[] goldRankings;
		public PDRankingEquippedGear[] rankingEquippedGear;
	}
}
