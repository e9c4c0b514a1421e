/*
 * One gear on an arena statue: gear id, slot and enchant level.
 */
namespace ClientCommon.PacketData
{
	public class PDArenaStatueEquippedGear
	{
		public int enchantLevel;
		public int gearId;
		public int slotId;
	}
}
