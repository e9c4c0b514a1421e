namespace ClientCommon.PacketData
{
	public class PDAbnormalStateEffect
	{
	}
}
