/*
 * One pick result: type, item ID and a PDPickEntryGear reward gear.
 */
namespace ClientCommon.PacketData
{
	public class PDPickEntry
	{
		public int itemId;
		public PDPickEntryGear rewardGear;
		public int type;
	}
}
