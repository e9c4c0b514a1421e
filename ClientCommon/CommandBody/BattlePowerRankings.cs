/*
 * Empty command; the response returns PDBattlePowerRanking entries and a separate array of
 * PDRankingEquippedGear records.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class BattlePowerRankingsCommandBody : Body
	{
	}

	public class BattlePowerRankingsResponseBody : Body
	{
		public PDBattlePowerRanking[] battlePowerRankings;
		public PDRankingEquippedGear[] rankingEquippedGear;
	}
}
