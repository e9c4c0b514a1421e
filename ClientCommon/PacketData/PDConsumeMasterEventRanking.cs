/*
 * Consume master event ranking row: name and rank only.
 */
namespace ClientCommon.PacketData
{
	public class PDConsumeMasterEventRanking
	{
		public string name;
		public int ranking;
	}
}
