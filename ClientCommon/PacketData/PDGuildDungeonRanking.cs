namespace ClientCommon.PacketData
{
	public class PDGuildDungeonRanking
	{
	}
}
