namespace ClientCommon.PacketData
{
	public class PDLevelUpMasterEventRewardLogCount
	{
	}
}
