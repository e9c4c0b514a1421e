namespace WebCommon
{
	public class WPDGameDatas : WPDPacket
	{
		public WPDAbyssTower abyssTower;
		public WPDAbyssTowerFloor[] abyssTowerFloors;
		public WPDAccumulateChargeEntry[] accumulateChargeEntries;
		public WPDAccumulateChargeEntryReward[] accumulateChargeEntryRewards;
		public WPDAccumulateConsumeEntry[] accumulateConsumeEntries;
		public WPDAccumulateConsumeEntryReward[] accumulateConsumeEntryRewards;
		public WPDAchieveMaster[] achieveMasters;
		public WPDActualTraining actualTraining;
		public WPDActualTrainingAdditionalEnter[] actualTrainingAdditionalEnters;
		public WPDAnkouTomb ankouTomb;
		public WPDAnkouTombAvailableReward[] ankouTombAvailableRewards;
		public WPDAnkouTombDifficulty[] ankouTombDifficulties;
		public WPDAnkouTombOpenSchedule[] ankouTombOpenSchedules;
		public WPDArena arena;
		public WPDArenaAvailableReward[] arenaAvailableRewards;
		public WPDArenaOpenSchedule[] arenaOpenSchedules;
		public WPDArenaWinnerBuff[] arenaWinnerBuffs;
		public WPDAttr[] attrs;
		public WPDBanWord[] banWords;
		public WPDBeadLevel[] beadLevels;
		public WPDBeadMakeStep[] beadMakeSteps;
		public WPDBeadSocketExtendRecipe[] beadSocketExtendRecipes;
		public WPDBossAnnihilation bossAnnihilation;
		public WPDBossAnnihilationAvailableReward[] bossAnnihilationAvailableRewards;
		public WPDBossAnnihilationDifficulty[] bossAnnihilationDifficulties;
		public WPDBossAnnihilationOpenSchedule[] bossAnnihilationOpenSchedules;
		public WPDBossSlayerEvent bossSlayerEvent;
		public WPDBossSlayerEventRankingReward[] bossSlayerEventRankingRewards;
		public WPDBossSlayerEventRanking[] bossSlayerEventRankings;
		public WPDChaoticStep[] chaoticSteps;
		public WPDChargeMasterEvent chargeMasterEvent;
		public WPDChargeMasterEventRankingReward[] chargeMasterEventRankingRewards;
		public WPDChargeMasterEventRanking[] chargeMasterEventRankings;
		public WPDConstellationCycleBuff[] constellationCycleBuffs;
		public WPDConstellationCycle[] constellationCycles;
		public WPDConstellationStepEntry[] constellationStepEntries;
		public WPDConstellationStepEntryBuff[] constellationStepEntryBuffs;
		public WPDConstellationStep[] constellationSteps;
		public WPDConstellation[] constellations;
		public WPDConsumeMasterEvent consumeMasterEvent;
		public WPDConsumeMasterEventRankingReward[] consumeMasterEventRankingRewards;
		public WPDConsumeMasterEventRanking[] consumeMasterEventRankings;
		public WPDContinentBossMonsterAvailableReward[] continentBossMonsterAvailableRewards;
		public WPDContinentBossMonsterSpawnSchedule[] continentBossMonsterSpawnSchedules;
		public WPDContinentMonsterPosition[] continentMonsterPositions;
		public WPDContinent[] continents;
		public WPDContinuationChargeEntry[] continuationChargeEntries;
		public WPDContinuationChargeEntryReward[] continuationChargeEntryRewards;
		public WPDCostumeLevelAttr[] costumeLevelAttrs;
		public WPDCostumeLevel[] costumeLevels;
		public WPDCostumeType[] costumeTypes;
		public WPDCostume[] costumes;
		public WPDCursedDock cursedDock;
		public WPDCursedDockAvailableReward[] cursedDockAvailableRewards;
		public WPDCursedDockClearGrade[] cursedDockClearGrades;
		public WPDCursedDockNpc cursedDockNpc;
		public WPDCursedDockWayPoint[] cursedDockWayPoints;
		public WPDDailyChargeEntry[] dailyChargeEntries;
		public WPDDailyChargeEntryReward[] dailyChargeEntryRewards;
		public WPDDailyQuestRewardItem[] dailyQuestRewardItems;
		public WPDDailyQuestReward[] dailyQuestRewards;
		public WPDDailyQuestRoundRewardItem[] dailyQuestRoundRewardItems;
		public WPDDailyQuestRoundReward[] dailyQuestRoundRewards;
		public WPDDay30DiaReward[] day30DiaRewards;
		public WPDDay30Reward[] day30Rewards;
		public WPDDeadTipHighLevelEntry[] deadTipHighLevelEntries;
		public WPDDeadTipLowLevelEntry[] deadTipLowLevelEntries;
		public WPDDungeonKingEvent dungeonKingEvent;
		public WPDDungeonKingEventEntry[] dungeonKingEventEntries;
		public WPDElemental[] elementals;
		public WPDEquippedGearEnchantSetBuff[] equippedGearEnchantSetBuffs;
		public WPDEquippedGearEnchantSet[] equippedGearEnchantSets;
		public WPDEquippedGearGradeSetBuff[] equippedGearGradeSetBuffs;
		public WPDEquippedGearGradeSet[] equippedGearGradeSets;
		public WPDEssenceExchangeRoundEntry[] essenceExchangeRoundEntries;
		public WPDEssenceExchangeRoundRewardEntry[] essenceExchangeRoundRewardEntries;
		public WPDEssenceExchangeRound[] essenceExchangeRounds;
		public WPDEvent[] eventLists;
		public WPDExpDungeonAvailableReward[] expDungeonAvailableRewards;
		public WPDExpDungeonClearGrade[] expDungeonClearGrades;
		public WPDExpDungeonDifficulty[] expDungeonDifficulties;
		public WPDExpDungeon[] expDungeons;
		public WPDFace[] faces;
		public WPDFallenCity fallenCity;
		public WPDFallenCityAvailableReward[] fallenCityAvailableRewards;
		public WPDFallenCityHiddenBossMonster[] fallenCityHiddenBossMonsters;
		public WPDFameBuff[] fameBuffs;
		public WPDFame[] fames;
		public WPDFieldOfHonor fieldOfHonor;
		public WPDFieldOfHonorRankingRewardItem[] fieldOfHonorRankingRewardItems;
		public WPDFieldOfHonorRankingReward[] fieldOfHonorRankingRewards;
		public WPDFirstChargeEvent firstChargeEvent;
		public WPDFirstChargeEventReward[] firstChargeEventRewards;
		public WPDFullMoonBuff[] fullMoonBuffs;
		public WPDGameConfig gameConfig;
		public WPDGameTip[] gameTips;
		public WPDGearAttrEnchantLevelAttr[] gearAttrEnchantLevelAttrs;
		public WPDGearAttrEnchantLevelInheritRecipe[] gearAttrEnchantLevelInheritRecipes;
		public WPDGearAttrEnchantRecipe[] gearAttrEnchantRecipes;
		public WPDGearAttr[] gearAttrs;
		public WPDGearComposeRecipe[] gearComposeRecipes;
		public WPDGearDisassembleResult[] gearDisassembleResults;
		public WPDGearElementalChangeRecipe[] gearElementalChangeRecipes;
		public WPDGearElementalEnchantRecipe[] gearElementalEnchantRecipes;
		public WPDGearElementalLevelInheritRecipe[] gearElementalLevelInheritRecipes;
		public WPDGearElementalLevel[] gearElementalLevels;
		public WPDGearEnchantLevelAttr[] gearEnchantLevelAttrs;
		public WPDGearEnchantLevelInheritRecipe[] gearEnchantLevelInheritRecipes;
		public WPDGearEnchantRecipe[] gearEnchantRecipes;
		public WPDGearGradeDisassembleResult[] gearGradeDisassembleResults;
		public WPDGearGrade[] gearGrades;
		public WPDGearRuneEnchantRecipe[] gearRuneEnchantRecipes;
		public WPDGearRuneEnchantSetting[] gearRuneEnchantSettings;
		public WPDGearRune[] gearRunes;
		public WPDGearSkillDegreeStep[] gearSkillDegreeSteps;
		public WPDGearTier[] gearTiers;
		public WPDGearTranscendRecipe[] gearTranscendRecipes;
		public WPDGearTypeRune[] gearTypeRunes;
		public WPDGearType[] gearTypes;
		public WPDGear[] gears;
		public WPDGoldDungeonAvailableReward[] goldDungeonAvailableRewards;
		public WPDGoldDungeonDifficulty[] goldDungeonDifficulties;
		public WPDGoldDungeon[] goldDungeons;
		public WPDGouthanMine gouthanMine;
		public WPDGouthanMineEventSchedule[] gouthanMineEventSchedules;
		public WPDGouthanMineMineralArrange[] gouthanMineMineralArranges;
		public WPDGouthanMineMineral[] gouthanMineMinerals;
		public WPDGrade[] grades;
		public WPDGrowthEntry[] growthEntries;
		public WPDGuildBattlefield guildBattlefield;
		public WPDGuildBattlefieldAvailableReward[] guildBattlefieldAvailableRewards;
		public WPDGuildBattlefieldWinnerBuff[] guildBattlefieldWinnerBuffs;
		public WPDGuildBuffLevel[] guildBuffLevels;
		public WPDGuildBuff[] guildBuffs;
		public WPDGuildDonationEntry[] guildDonationEntries;
		public WPDGuildDungeonAvailableReward[] guildDungeonAvailableRewards;
		public WPDGuildDungeon[] guildDungeons;
		public WPDGuildMemberGrade[] guildMemberGrades;
		public WPDGuildProduct[] guildProducts;
		public WPDHelpEntry[] helpEntries;
		public WPDHeroAchieveBuff[] heroAchieveBuffs;
		public WPDHeroAchieve[] heroAchieves;
		public WPDHeroLevelDeadTipHighLevelEntry[] heroLevelDeadTipHighLevelEntries;
		public WPDHeroLevelGrowthEntry[] heroLevelGrowthEntries;
		public WPDHeroLevel[] heroLevels;
		public WPDHeroSetGear[] heroSetGears;
		public WPDHeroSkill[] heroSkills;
		public WPDHero[] heros;
		public WPDInAppProductPrice[] inAppProductPrices;
		public WPDInAppProduct[] inAppProducts;
		public WPDInventorySlotExtendRecipe[] inventorySlotExtendRecipes;
		public WPDItemType[] itemTypes;
		public WPDItem[] items;
		public WPDJewelRecipe[] jewelRecipes;
		public WPDJobBattlefield jobBattlefield;
		public WPDJobBattlefieldAvailableReward[] jobBattlefieldAvailableRewards;
		public WPDJobBattlefieldWinnerBuff[] jobBattlefieldWinnerBuffs;
		public WPDLevelUpMasterEvent levelUpMasterEvent;
		public WPDLevelUpMasterEventEntry[] levelUpMasterEventEntries;
		public WPDLevelUpMasterEventEntryReward[] levelUpMasterEventEntryRewards;
		public WPDLevelUpPackageEvent levelUpPackageEvent;
		public WPDLevelUpPackageEvent2 levelUpPackageEvent2;
		public WPDLevelUpPackageEvent2Entry[] levelUpPackageEvent2Entries;
		public WPDLevelUpPackageEvent3 levelUpPackageEvent3;
		public WPDLevelUpPackageEvent3Entry[] levelUpPackageEvent3Entries;
		public WPDLevelUpPackageEventEntry[] levelUpPackageEventEntries;
		public WPDLinkPlace[] linkPlaces;
		public WPDLocation[] locations;
		public WPDMainChapterBuff[] mainChapterBuffs;
		public WPDMainChapter[] mainChapters;
		public WPDMainQuestAdjustToken[] mainQuestAdjustTokens;
		public WPDMarbleRecipe marbleRecipe;
		public WPDMarketCategory[] marketCategories;
		public WPDMenuActivation[] menuActivations;
		public WPDMoneyBuffAttr[] moneyBuffAttrs;
		public WPDMoneyBuff[] moneyBuffs;
		public WPDMonsterBookContinentBuff[] monsterBookContinentBuffs;
		public WPDMonsterSkill[] monsterSkills;
		public WPDMonster[] monsters;
		public WPDMountTierLevel[] mountTierLevels;
		public WPDMountTier[] mountTiers;
		public WPDNpc[] npcs;
		public WPDPattern[] patterns;
		public WPDPetEquippedSlotExtendRecipe[] petEquippedSlotExtendRecipes;
		public WPDPetLevel[] petLevels;
		public WPDPetPhase[] petPhases;
		public WPDPet[] pets;
		public WPDPickCostumeAvailableProduct[] pickCostumeAvailableProducts;
		public WPDPortal[] portals;
		public WPDPvpMode[] pvpModes;
		public WPDRegion[] regions;
		public WPDRuneRecipe[] runeRecipes;
		public WPDSecretChamber secretChamber;
		public WPDSecretChamberAvailableReward[] secretChamberAvailableRewards;
		public WPDSecretChamberFloorPortal[] secretChamberFloorPortals;
		public WPDSecretChamberFloor[] secretChamberFloors;
		public WPDShineOrichalcumRecipe[] shineOrichalcumRecipes;
		public WPDSkyDungeonAvailableReward[] skyDungeonAvailableRewards;
		public WPDSkyDungeonClearGrade[] skyDungeonClearGrades;
		public WPDSkyDungeonObstacle[] skyDungeonObstacles;
		public WPDSkyDungeon[] skyDungeons;
		public WPDStatWeightingFactor[] statWeightingFactors;
		public WPDStoryDungeonAdditionalEnter[] storyDungeonAdditionalEnters;
		public WPDStoryDungeonAvailableReward[] storyDungeonAvailableRewards;
		public WPDStoryDungeonClearGrade[] storyDungeonClearGrades;
		public WPDStoryDungeonDifficulty[] storyDungeonDifficulties;
		public WPDStoryDungeonObstacle[] storyDungeonObstacles;
		public WPDStoryDungeon[] storyDungeons;
		public WPDSuperCashbackEvent superCashbackEvent;
		public WPDSuperCashbackEventEntry[] superCashbackEventEntries;
		public WPDSuperCashbackEventRanking[] superCashbackEventRankings;
		public WPDSuppressionQuestRoundReward[] suppressionQuestRoundRewards;
		public WPDSystemMessage[] systemMessages;
		public WPDTeamBattlefield teamBattlefield;
		public WPDTeamBattlefieldAvailableReward[] teamBattlefieldAvailableRewards;
		public WPDTradeShip tradeShip;
		public WPDTradeShipAvailableReward[] tradeShipAvailableRewards;
		public WPDTradeShipDifficulty[] tradeShipDifficulties;
		public WPDTradeShipObject[] tradeShipObjects;
		public WPDTradeShipObstacle[] tradeShipObstacles;
		public WPDTradeShipOpenSchedule[] tradeShipOpenSchedules;
		public WPDTradeShipStep[] tradeShipSteps;
		public WPDTraditionBuff[] traditionBuffs;
		public WPDTradition[] traditions;
		public WPDVipLevelBuff[] vipLevelBuffs;
		public WPDVipLevelReward[] vipLevelRewards;
		public WPDVipLevel[] vipLevels;
		public WPDWarehouseSlotExtendRecipe[] warehouseSlotExtendRecipes;
	}

	public class WPDAbyssTower
	{
	}

	public class WPDAbyssTowerFloor
	{
	}

	public class WPDAccumulateChargeEntry
	{
	}

	public class WPDAccumulateChargeEntryReward
	{
	}

	public class WPDAccumulateConsumeEntry
	{
	}

	public class WPDAccumulateConsumeEntryReward
	{
	}

	public class WPDAchieveMaster
	{
	}

	public class WPDActualTraining
	{
	}

	public class WPDActualTrainingAdditionalEnter
	{
	}

	public class WPDAnkouTomb
	{
	}

	public class WPDAnkouTombAvailableReward
	{
	}

	public class WPDAnkouTombDifficulty
	{
	}

	public class WPDAnkouTombOpenSchedule
	{
	}

	public class WPDArena
	{
	}

	public class WPDArenaAvailableReward
	{
	}

	public class WPDArenaOpenSchedule
	{
	}

	public class WPDArenaWinnerBuff
	{
	}

	public class WPDAttr
	{
	}

	public class WPDBanWord
	{
	}

	public class WPDBeadLevel
	{
	}

	public class WPDBeadMakeStep
	{
	}

	public class WPDBeadSocketExtendRecipe
	{
	}

	public class WPDBossAnnihilation
	{
	}

	public class WPDBossAnnihilationAvailableReward
	{
	}

	public class WPDBossAnnihilationDifficulty
	{
	}

	public class WPDBossAnnihilationOpenSchedule
	{
	}

	public class WPDBossSlayerEvent
	{
	}

	public class WPDBossSlayerEventRankingReward
	{
	}

	public class WPDBossSlayerEventRanking
	{
	}

	public class WPDChaoticStep
	{
	}

	public class WPDChargeMasterEvent
	{
	}

	public class WPDChargeMasterEventRankingReward
	{
	}

	public class WPDChargeMasterEventRanking
	{
	}

	public class WPDConstellationCycleBuff
	{
	}

	public class WPDConstellationCycle
	{
	}

	public class WPDConstellationStepEntry
	{
	}

	public class WPDConstellationStepEntryBuff
	{
	}

	public class WPDConstellationStep
	{
	}

	public class WPDConstellation
	{
	}

	public class WPDConsumeMasterEvent
	{
	}

	public class WPDConsumeMasterEventRankingReward
	{
	}

	public class WPDConsumeMasterEventRanking
	{
	}

	public class WPDContinentBossMonsterAvailableReward
	{
	}

	public class WPDContinentBossMonsterSpawnSchedule
	{
	}

	public class WPDContinentMonsterPosition
	{
	}

	public class WPDContinent
	{
	}

	public class WPDContinuationChargeEntry
	{
	}

	public class WPDContinuationChargeEntryReward
	{
	}

	public class WPDCostumeLevelAttr
	{
	}

	public class WPDCostumeLevel
	{
	}

	public class WPDCostumeType
	{
	}

	public class WPDCostume
	{
	}

	public class WPDCursedDock
	{
	}

	public class WPDCursedDockAvailableReward
	{
	}

	public class WPDCursedDockClearGrade
	{
	}

	public class WPDCursedDockNpc
	{
	}

	public class WPDCursedDockWayPoint
	{
	}

	public class WPDDailyChargeEntry
	{
	}

	public class WPDDailyChargeEntryReward
	{
	}

	public class WPDDailyQuestRewardItem
	{
	}

	public class WPDDailyQuestReward
	{
	}

	public class WPDDailyQuestRoundRewardItem
	{
	}

	public class WPDDailyQuestRoundReward
	{
	}

	public class WPDDay30DiaReward
	{
	}

	public class WPDDay30Reward
	{
	}

	public class WPDDeadTipHighLevelEntry
	{
	}

	public class WPDDeadTipLowLevelEntry
	{
	}

	public class WPDDungeonKingEvent
	{
	}

	public class WPDDungeonKingEventEntry
	{
	}

	public class WPDElemental
	{
	}

	public class WPDEquippedGearEnchantSetBuff
	{
	}

	public class WPDEquippedGearEnchantSet
	{
	}

	public class WPDEquippedGearGradeSetBuff
	{
	}

	public class WPDEquippedGearGradeSet
	{
	}

	public class WPDEssenceExchangeRoundEntry
	{
	}

	public class WPDEssenceExchangeRoundRewardEntry
	{
	}

	public class WPDEssenceExchangeRound
	{
	}

	public class WPDEvent
	{
	}

	public class WPDExpDungeonAvailableReward
	{
	}

	public class WPDExpDungeonClearGrade
	{
	}

	public class WPDExpDungeonDifficulty
	{
	}

	public class WPDExpDungeon
	{
	}

	public class WPDFace
	{
	}

	public class WPDFallenCity
	{
	}

	public class WPDFallenCityAvailableReward
	{
	}

	public class WPDFallenCityHiddenBossMonster
	{
	}

	public class WPDFameBuff
	{
	}

	public class WPDFame
	{
	}

	public class WPDFieldOfHonor
	{
	}

	public class WPDFieldOfHonorRankingRewardItem
	{
	}

	public class WPDFieldOfHonorRankingReward
	{
	}

	public class WPDFirstChargeEvent
	{
	}

	public class WPDFirstChargeEventReward
	{
	}

	public class WPDFullMoonBuff
	{
	}

	public class WPDGameConfig
	{
	}

	public class WPDGameTip
	{
	}

	public class WPDGearAttrEnchantLevelAttr
	{
	}

	public class WPDGearAttrEnchantLevelInheritRecipe
	{
	}

	public class WPDGearAttrEnchantRecipe
	{
	}

	public class WPDGearAttr
	{
	}

	public class WPDGearComposeRecipe
	{
	}

	public class WPDGearDisassembleResult
	{
	}

	public class WPDGearElementalChangeRecipe
	{
	}

	public class WPDGearElementalEnchantRecipe
	{
	}

	public class WPDGearElementalLevelInheritRecipe
	{
	}

	public class WPDGearElementalLevel
	{
	}

	public class WPDGearEnchantLevelAttr
	{
	}

	public class WPDGearEnchantLevelInheritRecipe
	{
	}

	public class WPDGearEnchantRecipe
	{
	}

	public class WPDGearGradeDisassembleResult
	{
	}

	public class WPDGearGrade
	{
	}

	public class WPDGearRuneEnchantRecipe
	{
	}

	public class WPDGearRuneEnchantSetting
	{
	}

	public class WPDGearRune
	{
	}

	public class WPDGearSkillDegreeStep
	{
	}

	public class WPDGearTier
	{
	}

	public class WPDGearTranscendRecipe
	{
	}

	public class WPDGearTypeRune
	{
	}

	public class WPDGearType
	{
	}

	public class WPDGear
	{
	}

	public class WPDGoldDungeonAvailableReward
	{
	}

	public class WPDGoldDungeonDifficulty
	{
	}

	public class WPDGoldDungeon
	{
	}

	public class WPDGouthanMine
	{
	}

	public class WPDGouthanMineEventSchedule
	{
	}

	public class WPDGouthanMineMineralArrange
	{
	}

	public class WPDGouthanMineMineral
	{
	}

	public class WPDGrade
	{
	}

	public class WPDGrowthEntry
	{
	}

	public class WPDGuildBattlefield
	{
	}

	public class WPDGuildBattlefieldAvailableReward
	{
	}

	public class WPDGuildBattlefieldWinnerBuff
	{
	}

	public class WPDGuildBuffLevel
	{
	}

	public class WPDGuildBuff
	{
	}

	public class WPDGuildDonationEntry
	{
	}

	public class WPDGuildDungeonAvailableReward
	{
	}

	public class WPDGuildDungeon
	{
	}

	public class WPDGuildMemberGrade
	{
	}

	public class WPDGuildProduct
	{
	}

	public class WPDHelpEntry
	{
	}

	public class WPDHeroAchieveBuff
	{
	}

	public class WPDHeroAchieve
	{
	}

	public class WPDHeroLevelDeadTipHighLevelEntry
	{
	}

	public class WPDHeroLevelGrowthEntry
	{
	}

	public class WPDHeroLevel
	{
	}

	public class WPDHeroSetGear
	{
	}

	public class WPDHeroSkill
	{
	}

	public class WPDHero
	{
	}

	public class WPDInAppProductPrice
	{
	}

	public class WPDInAppProduct
	{
	}

	public class WPDInventorySlotExtendRecipe
	{
	}

	public class WPDItemType
	{
	}

	public class WPDItem
	{
	}

	public class WPDJewelRecipe
	{
	}

	public class WPDJobBattlefield
	{
	}

	public class WPDJobBattlefieldAvailableReward
	{
	}

	public class WPDJobBattlefieldWinnerBuff
	{
	}

	public class WPDLevelUpMasterEvent
	{
	}

	public class WPDLevelUpMasterEventEntry
	{
	}

	public class WPDLevelUpMasterEventEntryReward
	{
	}

	public class WPDLevelUpPackageEvent
	{
	}

	public class WPDLevelUpPackageEvent2
	{
	}

	public class WPDLevelUpPackageEvent2Entry
	{
	}

	public class WPDLevelUpPackageEvent3
	{
	}

	public class WPDLevelUpPackageEvent3Entry
	{
	}

	public class WPDLevelUpPackageEventEntry
	{
	}

	public class WPDLinkPlace
	{
	}

	public class WPDLocation
	{
	}

	public class WPDMainChapterBuff
	{
	}

	public class WPDMainChapter
	{
	}

	public class WPDMainQuestAdjustToken
	{
	}

	public class WPDMarbleRecipe
	{
	}

	public class WPDMarketCategory
	{
	}

	public class WPDMenuActivation
	{
	}

	public class WPDMoneyBuffAttr
	{
	}

	public class WPDMoneyBuff
	{
	}

	public class WPDMonsterBookContinentBuff
	{
	}

	public class WPDMonsterSkill
	{
	}

	public class WPDMonster
	{
	}

	public class WPDMountTierLevel
	{
	}

	public class WPDMountTier
	{
	}

	public class WPDNpc
	{
	}

	public class WPDPattern
	{
	}

	public class WPDPetEquippedSlotExtendRecipe
	{
	}

	public class WPDPetLevel
	{
	}

	public class WPDPetPhase
	{
	}

	public class WPDPet
	{
	}

	public class WPDPickCostumeAvailableProduct
	{
	}

	public class WPDPortal
	{
	}

	public class WPDPvpMode
	{
	}

	public class WPDRegion
	{
	}

	public class WPDRuneRecipe
	{
	}

	public class WPDSecretChamber
	{
	}

	public class WPDSecretChamberAvailableReward
	{
	}

	public class WPDSecretChamberFloorPortal
	{
	}

	public class WPDSecretChamberFloor
	{
	}

	public class WPDShineOrichalcumRecipe
	{
	}

	public class WPDSkyDungeonAvailableReward
	{
	}

	public class WPDSkyDungeonClearGrade
	{
	}

	public class WPDSkyDungeonObstacle
	{
	}

	public class WPDSkyDungeon
	{
	}

	public class WPDStatWeightingFactor
	{
	}

	public class WPDStoryDungeonAdditionalEnter
	{
	}

	public class WPDStoryDungeonAvailableReward
	{
	}

	public class WPDStoryDungeonClearGrade
	{
	}

	public class WPDStoryDungeonDifficulty
	{
	}

	public class WPDStoryDungeonObstacle
	{
	}

	public class WPDStoryDungeon
	{
	}

	public class WPDSuperCashbackEvent
	{
	}

	public class WPDSuperCashbackEventEntry
	{
	}

	public class WPDSuperCashbackEventRanking
	{
	}

	public class WPDSuppressionQuestRoundReward
	{
	}

	public class WPDSystemMessage
	{
	}

	public class WPDTeamBattlefield
	{
	}

	public class WPDTeamBattlefieldAvailableReward
	{
	}

	public class WPDTradeShip
	{
	}

	public class WPDTradeShipAvailableReward
	{
	}

	public class WPDTradeShipDifficulty
	{
	}

	public class WPDTradeShipObject
	{
	}

	public class WPDTradeShipObstacle
	{
	}

	public class WPDTradeShipOpenSchedule
	{
	}

	public class WPDTradeShipStep
	{
	}

	public class WPDTraditionBuff
	{
	}

	public class WPDTradition
	{
	}

	public class WPDVipLevelBuff
	{
	}

	public class WPDVipLevelReward
	{
	}

	public class WPDVipLevel
	{
	}

	public class WPDWarehouseSlotExtendRecipe
	{
	}
}
