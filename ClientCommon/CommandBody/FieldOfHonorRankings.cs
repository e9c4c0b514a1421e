/*
 * Request is empty; the reply returns fieldOfHonorRankings alongside a PDRankingEquippedGear
 * array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class FieldOfHonorRankingsCommandBody : Body
	{
	}

	public class FieldOfHonorRankingsResponseBody : Body
	{
		public PDFieldOfHonorRanking[] fieldOfHonorRankings;
		public PDRankingEquippedGear[] rankingEquippedGears;
	}
}
