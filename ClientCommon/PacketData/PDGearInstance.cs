namespace ClientCommon.PacketData
{
	public class PDGearInstance
	{
	}
}
