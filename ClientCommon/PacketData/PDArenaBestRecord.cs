namespace ClientCommon.PacketData
{
	public class PDArenaBestRecord
	{
	}
}
