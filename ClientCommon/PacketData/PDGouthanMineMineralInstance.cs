namespace ClientCommon.PacketData
{
	public class PDGouthanMineMineralInstance
	{
	}
}
