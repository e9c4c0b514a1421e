namespace ClientCommon.PacketData
{
	public class PDAnkouTombBestRecord
	{
		public int tradition;
		public string name;
		public int point;
	}
}
