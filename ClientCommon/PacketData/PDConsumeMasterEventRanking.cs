namespace ClientCommon.PacketData
{
	public class PDConsumeMasterEventRanking
	{
	}
}
