namespace ClientCommon.PacketData
{
	public class PDAnkouTombBestRecord
	{
	}
}
