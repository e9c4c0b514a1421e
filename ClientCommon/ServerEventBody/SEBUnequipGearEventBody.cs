/*
 * Server event payload naming a hero, a gear slot and moveSpeed.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBUnequipGearEventBody : Body
	{
		public int accountHeroId;
		public int gearSlotId;
		public float moveSpeed;
	}
}
