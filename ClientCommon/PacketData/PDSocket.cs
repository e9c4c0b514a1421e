/*
 * A socket's number and the item set in it.
 */
namespace ClientCommon.PacketData
{
	public class PDSocket
	{
		public int itemId;
		public int no;
	}
}
