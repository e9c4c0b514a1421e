namespace ClientCommon.PacketData
{
	public class PDBossSlayerEventRanking
	{
		public int ranking;
		public string name;
	}
}
