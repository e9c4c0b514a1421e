namespace ClientCommon.PacketData
{
	public class PDSuperCashbackEventRanking
	{
	}
}
