namespace ClientCommon.PacketData
{
	public class PDTradeShipBestRecord
	{
	}
}
