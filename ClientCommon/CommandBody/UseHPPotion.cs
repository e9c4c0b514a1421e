/*
 * Uses the HP potion in the given inventory slot, with no count; the reply gives hp and
 * restoredHP.
 */
namespace ClientCommon.CommandBody
{
	public class UseHPPotionCommandBody : Body
	{
		public int useItemInventorySlotNo;
	}

	public class UseHPPotionResponseBody : Body
	{
		public int hp;
		public int restoredHP;
	}
}
