/*
 * Charge master event ranking row: name and rank only.
 */
namespace ClientCommon.PacketData
{
	public class PDChargeMasterEventRanking
	{
		public string name;
		public int ranking;
	}
}
