/// <summary>
/// Item types with a daily use count, by their item type id.
/// </summary>
public enum InventoryItemTypeId
{
	CASH_GOLD_BAR = 20,
	CASH_ACHIEVE_SEAL = 26,
	CASH_FAME_SEAL = 27,
	CASH_NORMAL_FP_POTION = 33,
	CASH_NORMAL_STAR_ESSENSE_POCKET = 34,
}
