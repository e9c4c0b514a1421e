/*
 * A count paired with one item type number.
 */
namespace ClientCommon.PacketData
{
	public class PDAccountHeroItemTypeUseCount
	{
		public int count;
		public int itemType;
	}
}
