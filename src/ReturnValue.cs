/// <summary>
/// Zero means no result, which is success (OK); purchase outcomes take 1 to 3, errors the rest.
/// </summary>
public enum ReturnValue
{
	None = 0,
	OK = None,
	Purchase_Complete = 1,
	Purchase_Cancel = 2,
	Purchase_Fail = 3,
	Error_InventoryIsFull = 4,	//장비함이 가득 찼음
	Error_NoRequiredItem = 5,
	Error_IsSoldOut = 6,
	Error_ShopProductSoldOut = 7,
	Error_InsufficientGold = 8,
	Failure_HasNoMoney = 9,
	Error_NoBelongGuild = 10,
	Error_MarketProductNotFound = 11,
	Error_NotIsMarketProductOwner = 12,
	Error_GoldCostMarketProductNotSupported = 13,
	Error_IsExpired = 14,
	Error_DoneReward = 15,
	Error_NotconditionReward = 16,
	Error_IsNotAchieved = 17,
	Error_EventCategoryIsInvalid = 18,
	Error_EventConditionEmpty = 19,
	Error_ThisIsNotEventPeriod = 20,
	Error_MainQuestInProgressIsNotExist = 21,
}
