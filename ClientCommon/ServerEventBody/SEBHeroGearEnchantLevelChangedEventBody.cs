/*
 * Reports the hero id, gear slot id and new enchant level.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBHeroGearEnchantLevelChangedEventBody : Body
	{
		public int accountHeroId;
		public int enchantLevel;
		public int gearSlotId;
	}
}
