namespace ClientCommon.PacketData
{
	public class PDConsumeMasterEventRanking
	{
		public int ranking;
		public string name;
	}
}
