/*
 * Empty command; the response returns PDAbyssTowerRanking entries and a separate array of
 * PDRankingEquippedGear records.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class AbyssTowerRankingsCommandBody : Body
	{
	}

	public class AbyssTowerRankingsResponseBody : Body
	{
		public PDAbyssTowerRanking[] abyssTowerRankings;
		public PDRankingEquippedGear[] rankingEquippedGear;
	}
}
