/*
 * A battlefield record pairing a name with a point total.
 */
namespace ClientCommon.PacketData
{
	public class PDGuildBattlefieldRecord
	{
		public string name;
		public int point;
	}
}
