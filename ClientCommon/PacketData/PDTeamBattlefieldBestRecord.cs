/*
 * A team battlefield best record: name and point.
 */
namespace ClientCommon.PacketData
{
	public class PDTeamBattlefieldBestRecord
	{
		public string name;
		public int point;
	}
}
