/*
 * Ankou tomb best record: name, tradition and point score.
 */
namespace ClientCommon.PacketData
{
	public class PDAnkouTombBestRecord
	{
		public string name;
		public int point;
		public int tradition;
	}
}
