/*
 * Command sends an int costume id; the response returns the changed slots and the new level.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class CostumeEnchantCommandBody : Body
	{
		public int id;
	}

	public class CostumeEnchantResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public int level;
	}
}
