namespace ClientCommon.PacketData
{
	public class PDElixirBuff
	{
	}
}
