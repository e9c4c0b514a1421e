/*
 * Attacker record holding only an int type.
 */
namespace ClientCommon.PacketData
{
	public class PDAttacker
	{
		public int type;
	}
}
