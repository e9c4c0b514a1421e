/*
 * A trade ship best record: name, point and tradition.
 */
namespace ClientCommon.PacketData
{
	public class PDTradeShipBestRecord
	{
		public string name;
		public int point;
		public int tradition;
	}
}
