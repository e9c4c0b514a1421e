/*
 * Maps an event entry ID to its reward log count.
 */
namespace ClientCommon.PacketData
{
	public class PDLevelUpMasterEventRewardLogCount
	{
		public int entryId;
		public int rewardLogCount;
	}
}
