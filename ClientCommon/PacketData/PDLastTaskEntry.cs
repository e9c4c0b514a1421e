namespace ClientCommon.PacketData
{
	public class PDLastTaskEntry
	{
	}
}
