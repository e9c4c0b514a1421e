namespace ClientCommon.PacketData
{
	public class PDMainQuest
	{
	}
}
