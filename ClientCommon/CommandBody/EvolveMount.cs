/*
 * Request is empty; the reply holds the same fields as EnchantMount's reply plus tier and tierExp.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class EvolveMountCommandBody : Body
	{
	}

	public class EvolveMountResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public bool isJackpot;
		public int level;
		public int levelExp;
		public int tier;
		public int tierExp;
	}
}
