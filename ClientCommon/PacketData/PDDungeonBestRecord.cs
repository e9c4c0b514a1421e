namespace ClientCommon.PacketData
{
	public class PDDungeonBestRecord
	{
	}
}
