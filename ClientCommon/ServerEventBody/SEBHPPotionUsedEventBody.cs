/*
 * Reports the changed potion slot, the current hp and the amount restored.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBHPPotionUsedEventBody : Body
	{
		public PDInventorySlot changedInventorySlot;
		public int hp;
		public int restoredHP;
	}
}
