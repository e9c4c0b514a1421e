namespace ClientCommon.PacketData
{
	public class PDItemReward
	{
	}
}
