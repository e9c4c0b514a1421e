/*
 * A cashback event ranking row: name and ranking.
 */
namespace ClientCommon.PacketData
{
	public class PDSuperCashbackEventRanking
	{
		public string name;
		public int ranking;
	}
}
