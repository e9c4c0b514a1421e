/*
 * Command lists gear items by Guid; the response returns a magic powder amount, the resulting
 * items and the changed inventory slots.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class DisassembleGearCommandBody : Body
	{
		public Guid[] accountHeroGears;
	}

	public class DisassembleGearResponseBody : Body
	{
		public int resultMagicPowder;
		public PDGearDisassembleResultItem[] resultItems;
		public PDInventorySlot[] changedInventorySlots;
	}
}
