namespace WebCommon
{
	public class WPDAccountHeroInfo : WPDPacket
	{
		public WPDAccountHero accountHero;
		public WPDEquipedGear[] equipedGears;
		public WPDEquippedGearSocket[] equippedGearSockets;
		public WPDEquippedGearRune[] equippedGearRunes;
		public WPDInventory[] inventories;
		public WPDAccountHeroGear[] accountHeroGears;
		public WPDSocket[] sockets;
		public WPDInventorySlotGearRune[] inventorySlotGearRunes;
		public WPDAccountHeroSkill[] accountHeroSkills;
		public WPDMainQuestComplete mainQuestComplete;
		public WPDMainQuest mainQuest;
		public WPDMainQuestDialogue[] mainQuestDialogues;
		public WPDGearInstance[] gearInstances;
		public WPDGearInstanceAttr[] gearInstanceAttrs;
		public WPDPetInstance[] petInstances;
		public WPDPetInstanceAttr[] petInstanceAttrs;
		public WPDMainQuestReward[] mainQuestRewards;
		public WPDAccountHeroAchieveEntry[] accountHeroAchieveEntries;
		public WPDAccountHeroMonsterBook[] accountHeroMonsterBooks;
		public WPDMonsterBookBuff[] monsterBookBuffs;
		public WPDWarehouseSlotItem[] warehouseSlotItems;
		public WPDWarehouseSlotGear[] warehouseSlotGears;
		public WPDWarehouseSlotGearSocket[] warehouseSlotGearSockets;
		public WPDWarehouseSlotGearRune[] warehouseSlotGearRunes;
		public WPDAHStoryDungeonDifficulty[] storyDungeonDifficulties;
		public WPDAHExpDungeonDifficulty[] expDungeonDifficulties;
		public WPDStore[] stores;
		public WPDStoreCategory[] storeCategories;
		public WPDProduct[] products;
		public WPDPickPetAvailableProduct[] pickPetAvailableProducts;
		public WPDLimitedProductMaster[] limitedProductMasters;
		public WPDLimitedProduct[] limitedProducts;
		public WPDDailyExchangeProduct[] dailyExchangeProducts;
		public WPDDailyExchangeProductTarget[] dailyExchangeProductTargets;
		public WPDMagicPowderExchangeProduct[] magicPowderExchangeProducts;
		public WPDPickAvailableProduct[] pickAvailableProducts;
		public WPDPickAvailableProductGear[] pickAvailableProductGears;
		public WPDPickPointExchangeProduct[] pickPointExchangeProducts;
		public WPDPickProductWarehouseSlotItem[] pickProductWarehouseSlotItems;
		public WPDPickProductWarehouseSlotGear[] pickProductWarehouseSlotGears;
		public WPDAHAnkouTombDifficulty[] ankouTombDifficulties;
		public WPDAHBossAnnihilationDifficulty[] bossAnnihilationDifficulties;
		public WPDAHTradeShipDifficulty[] tradeShipDifficulties;
		public WPDTaskEntry[] taskEntries;
		public WPDTaskTraditionReward[] taskTraditionRewards;
		public WPDTaskMainChapterReward[] taskMainChapterRewards;
		public WPDTaskRewardItem[] taskRewardItems;
		public WPDDailyActiveEntry[] dailyActiveEntries;
		public WPDDailyActiveReward[] dailyActiveRewards;
		public WPDDailyActiveRewardItem[] dailyActiveRewardItems;
		public WPDHeroLevelReward[] heroLevelRewards;
		public WPDHeroLevelRewardItem[] heroLevelRewardItems;
		public WPDContinuationLoginRewardItem[] continuationLoginRewardItems;
		public WPDAccumulateLoginReward[] accumulateLoginRewards;
		public WPDAccumulateLoginRewardItem[] accumulateLoginRewardItems;
		public WPDDailyAccessReward[] dailyAccessRewards;
		public WPDAHConstellationStepEntry[] constellationStepEntries;
		public WPDPetInventorySlot[] petInventorySlots;
		public WPDEquippedPet[] equippedPets;
		public WPDPickPetWarehouseSlot[] pickPetWarehouseSlots;
		public WPDBeadInventorySlot[] beadInventorySlots;
		public WPDBeadSocket[] beadSockets;
		public WPDAccountHeroMenuActivation[] accountHeroMenuActivations;
		public WPDAccountHeroVipLevelReward[] accountHeroVipLevelRewards;
	}

	public class WPDAccountHero
	{
	}

	public class WPDEquipedGear
	{
	}

	public class WPDEquippedGearSocket
	{
	}

	public class WPDEquippedGearRune
	{
	}

	public class WPDInventory
	{
	}

	public class WPDAccountHeroGear
	{
	}

	public class WPDSocket
	{
	}

	public class WPDInventorySlotGearRune
	{
	}

	public class WPDAccountHeroSkill
	{
	}

	public class WPDMainQuestComplete
	{
	}

	public class WPDMainQuest
	{
	}

	public class WPDMainQuestDialogue
	{
	}

	public class WPDGearInstance
	{
	}

	public class WPDGearInstanceAttr
	{
	}

	public class WPDPetInstance
	{
	}

	public class WPDPetInstanceAttr
	{
	}

	public class WPDMainQuestReward
	{
	}

	public class WPDAccountHeroAchieveEntry
	{
	}

	public class WPDAccountHeroMonsterBook
	{
	}

	public class WPDMonsterBookBuff
	{
	}

	public class WPDWarehouseSlotItem
	{
	}

	public class WPDWarehouseSlotGear
	{
	}

	public class WPDWarehouseSlotGearSocket
	{
	}

	public class WPDWarehouseSlotGearRune
	{
	}

	public class WPDAHStoryDungeonDifficulty
	{
	}

	public class WPDAHExpDungeonDifficulty
	{
	}

	public class WPDStore
	{
	}

	public class WPDStoreCategory
	{
	}

	public class WPDProduct
	{
	}

	public class WPDPickPetAvailableProduct
	{
	}

	public class WPDLimitedProductMaster
	{
	}

	public class WPDLimitedProduct
	{
	}

	public class WPDDailyExchangeProduct
	{
	}

	public class WPDDailyExchangeProductTarget
	{
	}

	public class WPDMagicPowderExchangeProduct
	{
	}

	public class WPDPickAvailableProduct
	{
	}

	public class WPDPickAvailableProductGear
	{
	}

	public class WPDPickPointExchangeProduct
	{
	}

	public class WPDPickProductWarehouseSlotItem
	{
	}

	public class WPDPickProductWarehouseSlotGear
	{
	}

	public class WPDAHAnkouTombDifficulty
	{
	}

	public class WPDAHBossAnnihilationDifficulty
	{
	}

	public class WPDAHTradeShipDifficulty
	{
	}

	public class WPDTaskEntry
	{
	}

	public class WPDTaskTraditionReward
	{
	}

	public class WPDTaskMainChapterReward
	{
	}

	public class WPDTaskRewardItem
	{
	}

	public class WPDDailyActiveEntry
	{
	}

	public class WPDDailyActiveReward
	{
	}

	public class WPDDailyActiveRewardItem
	{
	}

	public class WPDHeroLevelReward
	{
	}

	public class WPDHeroLevelRewardItem
	{
	}

	public class WPDContinuationLoginRewardItem
	{
	}

	public class WPDAccumulateLoginReward
	{
	}

	public class WPDAccumulateLoginRewardItem
	{
	}

	public class WPDDailyAccessReward
	{
	}

	public class WPDAHConstellationStepEntry
	{
	}

	public class WPDPetInventorySlot
	{
	}

	public class WPDEquippedPet
	{
	}

	public class WPDPickPetWarehouseSlot
	{
	}

	public class WPDBeadInventorySlot
	{
	}

	public class WPDBeadSocket
	{
	}

	public class WPDAccountHeroMenuActivation
	{
	}

	public class WPDAccountHeroVipLevelReward
	{
	}
}
