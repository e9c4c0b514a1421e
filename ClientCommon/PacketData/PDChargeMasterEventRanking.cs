namespace ClientCommon.PacketData
{
	public class PDChargeMasterEventRanking
	{
		public int ranking;
		public string name;
	}
}
