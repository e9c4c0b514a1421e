/*
 * Short-backed reply codes from 0 to 16, covering missing slots and trade limits; the same numbers
 * mean other things in ReturnCode and ProtocolCode.ReturnCode.
 */
namespace ClientCommon
{
	/// <summary>Result codes of a command reply (0 is success).</summary>
	public enum Result : short
	{
		Success = 0,
		HaveNotAtoneSlot = 1,
		HaveNotBeadPowderSlot = 2,
		HaveNotBeadSlot = 3,
		HaveNotDragonDiaSlot = 4,
		HaveNotElixirSlot = 5,
		HaveNotFpPotionSlot = 6,
		HaveNotGoldBarSlot = 7,
		HaveNotGoldSlot = 8,
		HaveNotGuildMemberSlot = 9,
		HaveNotSealSlot = 10,
		HaveNotUsableExpTicket = 11,
		TargetInventoryLack = 12,
		TotalLevelRestrictTrade = 13,
		TradeInventoryAlreadyRegistered = 14,
		TradeInventoryExceededQuantity = 15,
		TradeNormalTicketLack = 16,
	}
}
