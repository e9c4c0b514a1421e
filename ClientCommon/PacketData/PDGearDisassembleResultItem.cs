/*
 * One disassembly output: an item ID, its count and an owned flag.
 */
namespace ClientCommon.PacketData
{
	public class PDGearDisassembleResultItem
	{
		public int count;
		public int itemId;
		public bool owned;
	}
}
