/*
 * Request is empty; the reply reports changed slots, a jackpot flag, level and levelExp.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class EnchantMountCommandBody : Body
	{
	}

	public class EnchantMountResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public bool isJackpot;
		public int level;
		public int levelExp;
	}
}
