namespace ClientCommon.PacketData
{
	public class PDAccountHeroCostume
	{
	}
}
