/*
 * Boss slayer event ranking row: name and rank only.
 */
namespace ClientCommon.PacketData
{
	public class PDBossSlayerEventRanking
	{
		public string name;
		public int ranking;
	}
}
