namespace ClientCommon
{
	/// <summary>Result codes of a command reply (0 is success).</summary>
	public static class ReturnValue
	{
		public const short None = 0;
		public const short OK = 0;
		public const short Error_DoneReward = 1;
		public const short Error_EventCategoryIsInvalid = 2;
		public const short Error_EventConditionEmpty = 3;
		public const short Error_GoldCostMarketProductNotSupported = 4;
		public const short Error_InsufficientGold = 5;
		public const short Error_InventoryIsFull = 6;
		public const short Error_IsExpired = 7;
		public const short Error_IsNotAchieved = 8;
		public const short Error_IsSoldOut = 9;
		public const short Error_MainQuestInProgressIsNotExist = 10;
		public const short Error_MarketProductNotFound = 11;
		public const short Error_NoBelongGuild = 12;
		public const short Error_NoRequiredItem = 13;
		public const short Error_NotIsMarketProductOwner = 14;
		public const short Error_NotconditionReward = 15;
		public const short Error_ShopProductSoldOut = 16;
		public const short Error_ThisIsNotEventPeriod = 17;
		public const short Failure_HasNoMoney = 18;
		public const short Purchase_Cancel = 19;
		public const short Purchase_Complete = 20;
		public const short Purchase_Fail = 21;
	}
}
