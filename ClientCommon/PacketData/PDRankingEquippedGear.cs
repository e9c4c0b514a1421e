/*
 * One equipped gear of a ranked hero: slot, gear ID and enchant level.
 */
namespace ClientCommon.PacketData
{
	public class PDRankingEquippedGear
	{
		public int accountHeroId;
		public int enchantLevel;
		public int gearId;
		public int slotId;
	}
}
