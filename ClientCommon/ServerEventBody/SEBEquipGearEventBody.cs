/*
 * Reports the hero id, gear id, gear slot, enchant level and move speed.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBEquipGearEventBody : Body
	{
		public int accountHeroId;
		public int enchantLevel;
		public int gearId;
		public int gearSlotId;
		public float moveSpeed;
	}
}
