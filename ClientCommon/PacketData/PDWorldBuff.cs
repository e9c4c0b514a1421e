namespace ClientCommon.PacketData
{
	public class PDWorldBuff
	{
	}
}
