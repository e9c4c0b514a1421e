/*
 * Short equipped gear record: gear id, slot id and enchant level.
 */
namespace ClientCommon.PacketData
{
	public class PDAccountHeroGear
	{
		public int enchantLevel;
		public int equippedGearSlotId;
		public int gearId;
	}
}
