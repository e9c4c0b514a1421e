/*
 * Empty command; the response returns rewardLogCounts as a PDLevelUpMasterEventRewardLogCount
 * array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class LevelUpMasterEventInfoCommandBody : Body
	{
	}

	public class LevelUpMasterEventInfoResponseBody : Body
	{
		public PDLevelUpMasterEventRewardLogCount[] rewardLogCounts;
	}
}
