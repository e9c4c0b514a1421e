/*
 * One item in a package: its item ID, count and owned flag.
 */
namespace ClientCommon.PacketData
{
	public class PDPackageProductItem
	{
		public int count;
		public int id;
		public int itemId;
		public bool owned;
	}
}
