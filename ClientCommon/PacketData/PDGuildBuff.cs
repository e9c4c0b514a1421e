namespace ClientCommon.PacketData
{
	public class PDGuildBuff
	{
	}
}
