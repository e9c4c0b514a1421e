namespace ClientCommon.PacketData
{
	public class PDGearReward
	{
	}
}
