/*
 * Declares plain data holders for game tables. WPDGameDatas gathers one public field per table:
 * single-settings tables are one object reference, and multi-row tables are arrays of row classes.
 * Every row class holds only public fields, with no constructors, methods or checks. Unassigned
 * fields keep the C# defaults: 0, false, null for strings and arrays, and DateTime.MinValue for
 * DateTime. Rows point at each other only through matching id fields such as itemId, locationId,
 * continentId, entryId and tradition, and nothing here resolves or checks those references.
 */
using System;

namespace WebCommon
{
	/// <summary>
	/// The game data package: every table of the game data, as IntroController.ParseGameData reads it.
	/// </summary>
	public class WPDGameDatas : WPDPacket
	{
		/// <summary>
		/// A single-object table like this one is a reference rather than an array, and it is null
		/// until assigned, so reading any of its fields needs a null check first.
		/// </summary>
		public WPDAbyssTower abyssTower;
		/// <summary>
		/// Multi-row tables are arrays with no defined order. An unassigned array is null rather
		/// than empty, so a foreach over it throws unless it is checked first.
		/// </summary>
		public WPDAbyssTowerFloor[] abyssTowerFloors;
		/// <summary>
		/// The charge entries and their rewards are two separate arrays. Only the entryId value
		/// they both carry relates them, so finding an entry's rewards means filtering the reward
		/// array by entryId.
		/// </summary>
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
		/// <summary>
		/// This array of WPDEvent rows is named eventLists rather than following the plural-of-type
		/// naming the other fields use, so any code that reads it must use this exact name.
		/// </summary>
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
		/// <summary>
		/// One object of scalar settings rather than a table of rows. If it is null, none of those
		/// settings are available.
		/// </summary>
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
		/// <summary>
		/// The field is spelled heros, and code that reads it must use that spelling.
		/// </summary>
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
		/// <summary>
		/// The three level-up package events are distinct classes with identical fields. They share
		/// no base type, so code that handles all three must treat each one on its own.
		/// </summary>
		public WPDLevelUpPackageEvent levelUpPackageEvent;
		public WPDLevelUpPackageEvent2 levelUpPackageEvent2;
		/// <summary>
		/// Unlike the entries of the first and third package events, WPDLevelUpPackageEvent2Entry
		/// also carries itemId and itemCount.
		/// </summary>
		public WPDLevelUpPackageEvent2Entry[] levelUpPackageEvent2Entries;
		public WPDLevelUpPackageEvent3 levelUpPackageEvent3;
		public WPDLevelUpPackageEvent3Entry[] levelUpPackageEvent3Entries;
		public WPDLevelUpPackageEventEntry[] levelUpPackageEventEntries;
		public WPDLinkPlace[] linkPlaces;
		public WPDLocation[] locations;
		public WPDMainChapterBuff[] mainChapterBuffs;
		public WPDMainChapter[] mainChapters;
		public WPDMainQuestAdjustToken[] mainQuestAdjustTokens;
		/// <summary>
		/// The marble recipe is a single object, while every other recipe table here is an array.
		/// </summary>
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

	/// <summary>
	/// Settings for the abyss tower as a whole. Its per-floor values sit in WPDAbyssTowerFloor
	/// rows, and nothing in this class links to them.
	/// </summary>
	public class WPDAbyssTower
	{
		public int limitTime;
		/// <summary>
		/// locationId and requiredMainQuestId are plain ints. They share names with id fields of
		/// other tables, but nothing here checks that a matching row exists.
		/// </summary>
		public int locationId;
		public int requiredMainQuestId;
		public int startDelayTime;
	}

	/// <summary>
	/// One row per tower floor. Clearing and sweeping each have their own item id, item count, gold
	/// and star essense amounts, so the two payouts can differ independently.
	/// </summary>
	public class WPDAbyssTowerFloor
	{
		public int clearItemCount;
		public int clearItemId;
		public int clearOwnGold;
		public int clearStarEssense;
		/// <summary>
		/// floor is the only value that tells rows apart, and nothing here stops two rows from
		/// having the same floor.
		/// </summary>
		public int floor;
		public int recommendPower;
		public string sceneName;
		/// <summary>
		/// spawnRadius goes with the spawnX/Y/Z triple, and the start triple has no radius of its
		/// own in this class.
		/// </summary>
		public float spawnRadius;
		public float spawnXPosition;
		public float spawnYPosition;
		public float spawnZPosition;
		public float startXPosition;
		public float startYPosition;
		public float startZPosition;
		public int sweepItemCount;
		public int sweepItemId;
		public int sweepOwnGold;
		public int sweepStarEssense;
	}

	/// <summary>
	/// Pairs a dia threshold with an entryId. The entry's rewards are separate
	/// WPDAccumulateChargeEntryReward rows that carry the same entryId.
	/// </summary>
	public class WPDAccumulateChargeEntry
	{
		public int chargeDia;
		public int entryId;
	}

	/// <summary>
	/// Several reward rows can share one entryId, and rewardNo tells them apart, so a reward is
	/// identified by entryId and rewardNo together.
	/// </summary>
	public class WPDAccumulateChargeEntryReward
	{
		public int count;
		public int entryId;
		public int itemId;
		public int rewardNo;
	}

	/// <summary>
	/// Has the same shape as the charge entry, with consumeDia as the threshold. Its rewards are
	/// WPDAccumulateConsumeEntryReward rows that carry the same entryId.
	/// </summary>
	public class WPDAccumulateConsumeEntry
	{
		public int consumeDia;
		public int entryId;
	}

	/// <summary>
	/// Identified by entryId and rewardNo together, the same way as the charge entry rewards.
	/// </summary>
	public class WPDAccumulateConsumeEntryReward
	{
		public int count;
		public int entryId;
		public int itemId;
		public int rewardNo;
	}

	/// <summary>
	/// Like many tables here, it stores both a name string and a nameKey string. The class itself
	/// does not decide which of the two is displayed.
	/// </summary>
	public class WPDAchieveMaster
	{
		public int achieveMasterId;
		public string name;
		public string nameKey;
	}

	/// <summary>
	/// Holds two separate time values, availableTime and additionalAvailableTime, as ints. Any
	/// combining of them happens outside this class.
	/// </summary>
	public class WPDActualTraining
	{
		public int additionalAvailableTime;
		public int availableTime;
		public int locationId;
		public bool pkEnabled;
		public int requiredMainQuestId;
		public string sceneName;
		public float startXPosition;
		public float startYPosition;
		public float startZPosition;
	}

	/// <summary>
	/// One row per turn with its unOwnDia cost. Nothing orders the array by turn, so looking up a
	/// turn means searching by value rather than by index.
	/// </summary>
	public class WPDActualTrainingAdditionalEnter
	{
		public int turn;
		public int unOwnDia;
	}

	/// <summary>
	/// Settings for the tomb. exp2xUnOwnDia and exp3xUnOwnDia are independent prices, and nothing
	/// forces the 3x price to be higher than the 2x one.
	/// </summary>
	public class WPDAnkouTomb
	{
		public int bossPoint;
		public int bossTargetingInterval;
		public int enterCount;
		public int exp2xUnOwnDia;
		public int exp3xUnOwnDia;
		public int limitTime;
		public int locationId;
		public int maxMemberCount;
		public int monsterPoint;
		public int requiredMainQuestId;
		public int requiredMountTier;
		public int rewardDuration;
		public string sceneName;
		public float spawnRadius;
		public float spawnXPosition;
		public float spawnYPosition;
		public float spawnZPosition;
		public int startDelayTime;
		/// <summary>
		/// startRadius goes with the start triple just as spawnRadius goes with the spawn triple.
		/// Both are floats, while the counts and times are ints.
		/// </summary>
		public float startRadius;
		public float startXPosition;
		public float startYPosition;
		public float startZPosition;
		public int teleportConsumeFp;
		public int waveCount;
	}

	/// <summary>
	/// Reward rows here carry a tradition value, so the rewards available depend on both tradition
	/// and rewardNo.
	/// </summary>
	public class WPDAnkouTombAvailableReward
	{
		public int itemId;
		public int rewardNo;
		public int tradition;
	}

	/// <summary>
	/// Difficulty rows are told apart by their tradition value, and there is no separate difficulty
	/// id.
	/// </summary>
	public class WPDAnkouTombDifficulty
	{
		public int exp;
		public int ownGold;
		public int recommendPower;
		public int tradition;
	}

	/// <summary>
	/// openTime is an int, unlike the string times in the event tables. Nothing stops two schedules
	/// from having the same openTime.
	/// </summary>
	public class WPDAnkouTombOpenSchedule
	{
		public int openTime;
		public int scheduleId;
	}

	/// <summary>
	/// Arena settings, with scalar limits and one start position triple. The related rewards,
	/// schedules and winner buffs are separate arrays in WPDGameDatas.
	/// </summary>
	public class WPDArena
	{
		public int limitTime;
		public int locationId;
		public int maxMemberCount;
		public int maxPlayCount;
		public int pointPerKill;
		public int recommendPower;
		public int requiredMainQuestId;
		public int requiredMountTier;
		public int resurrectionInvincibleTime;
		public string sceneName;
		public int startDelayTime;
		public float startXPosition;
		public float startYPosition;
		public float startZPosition;
		public int teleportConsumeFp;
		public int winnerBuffDuration;
		public int winnerPoint;
	}

	/// <summary>
	/// itemId is a long here, while most reward tables use int. Comparing it with an int id
	/// compiles, since int widens implicitly, but storing it in an int needs an explicit cast.
	/// </summary>
	public class WPDArenaAvailableReward
	{
		public long itemId;
		public int rewardNo;
	}

	public class WPDArenaOpenSchedule
	{
		public int openTime;
		public int scheduleId;
	}

	/// <summary>
	/// Holds only attrId and value, so the winner buff is the whole set of rows. value is a float,
	/// which allows fractional amounts.
	/// </summary>
	public class WPDArenaWinnerBuff
	{
		public int attrId;
		public float value;
	}

	/// <summary>
	/// weightingFactor is an int here, while WPDStatWeightingFactor.value is a float, so mixing the
	/// two in arithmetic gives a float result.
	/// </summary>
	public class WPDAttr
	{
		public int attrId;
		public string name;
		public string nameKey;
		public int weightingFactor;
	}

	/// <summary>
	/// A word string with an int type. A word can appear under more than one type because nothing
	/// keeps the rows unique.
	/// </summary>
	public class WPDBanWord
	{
		public int type;
		public string word;
	}

	/// <summary>
	/// A bead level row carries several ids at once: attrId, beadId, beadRankId, grade and level.
	/// exp and requiredExp are separate ints.
	/// </summary>
	public class WPDBeadLevel
	{
		public int attrId;
		public int beadId;
		public int beadRankId;
		public int exp;
		public int grade;
		public int level;
		public string name;
		public string nameKey;
		public int requiredExp;
		public float value;
	}

	/// <summary>
	/// One row per step with separate 1x and 10x powder amounts. Nothing makes make10xBeadPowder
	/// equal ten times make1xBeadPowder, so both values must be read directly.
	/// </summary>
	public class WPDBeadMakeStep
	{
		public int make10xBeadPowder;
		public int make1xBeadPowder;
		public int stepId;
	}

	/// <summary>
	/// Maps a socketId to its unOwnDia price, and nothing here checks the socketId against
	/// beadSocketCount in WPDGameConfig.
	/// </summary>
	public class WPDBeadSocketExtendRecipe
	{
		public int socketId;
		public int unOwnDia;
	}

	/// <summary>
	/// Boss annihilation settings. Like the tomb, it has both a spawn area and a start area, each a
	/// radius plus an X/Y/Z triple.
	/// </summary>
	public class WPDBossAnnihilation
	{
		public int bossTargetingInterval;
		public int limitTime;
		public int locationId;
		public int maxMemberCount;
		public int maxPlayCount;
		public int requiredMainQuestId;
		public int requiredMountTier;
		public int rewardDuration;
		public string sceneName;
		public float spawnRadius;
		public float spawnXPosition;
		public float spawnYPosition;
		public float spawnZPosition;
		public int startDelayTime;
		public float startRadius;
		public float startXPosition;
		public float startYPosition;
		public float startZPosition;
		public int teleportConsumeFp;
	}

	/// <summary>
	/// Identified by tradition and rewardNo together, like the tomb rewards.
	/// </summary>
	public class WPDBossAnnihilationAvailableReward
	{
		public int itemId;
		public int rewardNo;
		public int tradition;
	}

	/// <summary>
	/// Only recommendPower per tradition. Unlike the tomb difficulty rows, it holds no exp or gold
	/// amounts.
	/// </summary>
	public class WPDBossAnnihilationDifficulty
	{
		public int recommendPower;
		public int tradition;
	}

	public class WPDBossAnnihilationOpenSchedule
	{
		public int openTime;
		public int scheduleId;
	}

	/// <summary>
	/// Every time field here is a string, so callers must parse it themselves and handle text that
	/// does not parse. Only WPDFirstChargeEvent stores its times as DateTime.
	/// </summary>
	public class WPDBossSlayerEvent
	{
		public string description;
		public string descriptionKey;
		public string endTime;
		public string name;
		public string nameKey;
		public string rewardEndTime;
		public string rewardStartTime;
		public string startTime;
	}

	/// <summary>
	/// A ranking row with a minimum kill count. Nothing makes a better ranking require a higher
	/// minKillCount.
	/// </summary>
	public class WPDBossSlayerEventRanking
	{
		public int minKillCount;
		public int ranking;
	}

	/// <summary>
	/// Identified by ranking and rewardNo together, so one ranking can have several reward items.
	/// </summary>
	public class WPDBossSlayerEventRankingReward
	{
		public int count;
		public int itemId;
		public int ranking;
		public int rewardNo;
	}

	/// <summary>
	/// colorCode is kept as a raw string, and nothing here parses or validates its format.
	/// </summary>
	public class WPDChaoticStep
	{
		public int chaoticStepId;
		public string colorCode;
		public float factor;
		public int pkPoint;
		public bool punishable;
		/// <summary>
		/// A step row holds both pkPoint and requiredPkPoint, and nothing here keeps their order
		/// across steps.
		/// </summary>
		public int requiredPkPoint;
	}

	/// <summary>
	/// Has the same fields as the boss slayer and consume master events, yet it is a separate class
	/// with no shared base, so one routine cannot take all of them by a common type.
	/// </summary>
	public class WPDChargeMasterEvent
	{
		public string description;
		public string descriptionKey;
		public string endTime;
		public string name;
		public string nameKey;
		public string rewardEndTime;
		public string rewardStartTime;
		public string startTime;
	}

	/// <summary>
	/// The threshold here is an unOwnDia amount rather than a kill count, and each ranking row is
	/// otherwise shaped like the boss slayer ranking.
	/// </summary>
	public class WPDChargeMasterEventRanking
	{
		public int minChargeUnOwnDia;
		public int ranking;
	}

	public class WPDChargeMasterEventRankingReward
	{
		public int count;
		public int itemId;
		public int ranking;
		public int rewardNo;
	}

	/// <summary>
	/// A constellation row gated by requiredHeroLevel. Its cycles, steps and entries are in
	/// separate arrays that repeat constellationId.
	/// </summary>
	public class WPDConstellation
	{
		public int constellationId;
		public string name;
		public string nameKey;
		public int requiredHeroLevel;
	}

	/// <summary>
	/// Identified by constellationId, cycle and step together. Finding one row means matching all
	/// three values.
	/// </summary>
	public class WPDConstellationCycle
	{
		public int constellationId;
		public int cycle;
		public int step;
	}

	/// <summary>
	/// Adds attrId to the same three-part key, so one cycle can contribute several attributes.
	/// </summary>
	public class WPDConstellationCycleBuff
	{
		public int attrId;
		public int constellationId;
		public int cycle;
		public int step;
		public float value;
	}

	/// <summary>
	/// Identified by constellationId and step only. requiredDia is the one cost it stores.
	/// </summary>
	public class WPDConstellationStep
	{
		public int constellationId;
		public int requiredDia;
		public int step;
	}

	/// <summary>
	/// Identified by constellationId, cycle, step and entryId. successRate is an int, so it cannot
	/// hold fractional rates.
	/// </summary>
	public class WPDConstellationStepEntry
	{
		public int constellationId;
		public int cycle;
		public int entryId;
		public int failPoint;
		public int requiredGold;
		public int starEssense;
		public int step;
		public int successRate;
	}

	/// <summary>
	/// Buffs use a five-part key: the four entry fields plus attrId.
	/// </summary>
	public class WPDConstellationStepEntryBuff
	{
		public int attrId;
		public int constellationId;
		public int cycle;
		public int entryId;
		public int step;
		public float value;
	}

	/// <summary>
	/// Has the same shape as the charge master event, and its times are also strings.
	/// </summary>
	public class WPDConsumeMasterEvent
	{
		public string description;
		public string descriptionKey;
		public string endTime;
		public string name;
		public string nameKey;
		public string rewardEndTime;
		public string rewardStartTime;
		public string startTime;
	}

	/// <summary>
	/// The ranking threshold is minConsumeUnOwnDia, and the rest of the row matches the charge
	/// master ranking.
	/// </summary>
	public class WPDConsumeMasterEventRanking
	{
		public int minConsumeUnOwnDia;
		public int ranking;
	}

	/// <summary>
	/// Identified by ranking and rewardNo together, as in the other ranking reward tables.
	/// </summary>
	public class WPDConsumeMasterEventRankingReward
	{
		public int count;
		public int itemId;
		public int ranking;
		public int rewardNo;
	}

	/// <summary>
	/// A continent row holds a level range, a boss and two position triples. Nothing checks that
	/// minLevel is no greater than maxLevel.
	/// </summary>
	public class WPDContinent
	{
		/// <summary>
		/// bossMonsterId, bossMoveRadius and bossTargetingInterval describe one boss per continent.
		/// The boss's rewards and spawn times are rows in other tables keyed by continentId.
		/// </summary>
		public int bossMonsterId;
		public float bossMoveRadius;
		public int bossTargetingInterval;
		public int continentId;
		public int continentType;
		public int enterRequiredMainChapterId;
		public int essenceExchangeResetUnOwnDia;
		public int locationId;
		public int maxLevel;
		public int minLevel;
		public string name;
		public string nameKey;
		public bool pkEnabled;
		public int recommendPower;
		public float spawnXPosition;
		public float spawnYPosition;
		public float spawnZPosition;
		public float startXPosition;
		public float startYPosition;
		public float startZPosition;
	}

	/// <summary>
	/// Identified by continentId and rewardNo together.
	/// </summary>
	public class WPDContinentBossMonsterAvailableReward
	{
		public int continentId;
		public int itemId;
		public int rewardNo;
	}

	/// <summary>
	/// spawnTime is an int. A continent can have several schedule rows, each told apart by
	/// scheduleId.
	/// </summary>
	public class WPDContinentBossMonsterSpawnSchedule
	{
		public int continentId;
		public int scheduleId;
		public int spawnTime;
	}

	/// <summary>
	/// Monster placements per continent, each with a position triple. monsterCharacterId is also a
	/// field of WPDMonster, but nothing here links the two.
	/// </summary>
	public class WPDContinentMonsterPosition
	{
		public int continentId;
		public int level;
		public int monsterCharacterId;
		public string name;
		public string nameKey;
		public int type;
		public float xPosition;
		public float yPosition;
		public float zPosition;
	}

	/// <summary>
	/// An entry keyed by a day count. Its rewards are WPDContinuationChargeEntryReward rows with
	/// the same entryId.
	/// </summary>
	public class WPDContinuationChargeEntry
	{
		public int dayCount;
		public int entryId;
	}

	/// <summary>
	/// Identified by entryId and rewardNo together, like the other charge reward tables.
	/// </summary>
	public class WPDContinuationChargeEntryReward
	{
		public int count;
		public int entryId;
		public int itemId;
		public int rewardNo;
	}

	/// <summary>
	/// type is an int whose values are also found in WPDCostumeType.type. A costume with no
	/// matching type row has no grade or material data.
	/// </summary>
	public class WPDCostume
	{
		public int costumeId;
		public string description;
		public string descriptionKey;
		public int heroId;
		public string name;
		public string nameKey;
		public int type;
	}

	/// <summary>
	/// Identified by costumeId and level together. It holds the item counts, while the item ids
	/// themselves are in WPDCostumeType.
	/// </summary>
	public class WPDCostumeLevel
	{
		public int costumeId;
		public int disassembleItemCount;
		public int level;
		public int materialItemCount;
	}

	/// <summary>
	/// Adds attrId to the costumeId and level key, so one costume level can carry several
	/// attributes.
	/// </summary>
	public class WPDCostumeLevelAttr
	{
		public int attrId;
		public int costumeId;
		public int level;
		public float value;
	}

	/// <summary>
	/// Per costume type, it gives the grade and the item ids used as material or returned on
	/// disassembly. The matching counts are kept per level in WPDCostumeLevel.
	/// </summary>
	public class WPDCostumeType
	{
		public int disassembleItemId;
		public int grade;
		public int materialItemId;
		public string name;
		public string nameKey;
		public int type;
	}

	/// <summary>
	/// Has an end position triple besides the start triple, and four separate reward pick prices
	/// (2, 3, 4 and all). Nothing keeps those prices in order.
	/// </summary>
	public class WPDCursedDock
	{
		public float endXPosition;
		public float endYPosition;
		public float endZPosition;
		public int enterCount;
		public int exp;
		public int limitTime;
		public int locationId;
		public int maxMemberCount;
		public int ownGold;
		public int requiredMainQuestId;
		public int requiredMountTier;
		public int rewardDuration;
		public int rewardPick2UnOwnDia;
		public int rewardPick3UnOwnDia;
		public int rewardPick4UnOwnDia;
		public int rewardPickAllUnOwnDia;
		public int startDelayTime;
		public float startRadius;
		public float startXPosition;
		public float startYPosition;
		public float startZPosition;
	}

	public class WPDCursedDockAvailableReward
	{
		public int itemId;
		public int rewardNo;
	}

	/// <summary>
	/// npcRemainHpRate and rewardRate are ints, so any fractional rate must be scaled before it is
	/// stored.
	/// </summary>
	public class WPDCursedDockClearGrade
	{
		public int clearGradeId;
		public int npcRemainHpRate;
		public int rewardRate;
	}

	/// <summary>
	/// A single object with the stats of one NPC. It is a single field in WPDGameDatas rather than
	/// an array.
	/// </summary>
	public class WPDCursedDockNpc
	{
		public int dodge;
		public int level;
		public int magicalDefense;
		public int maxHp;
		public float moveSpeed;
		public string name;
		public string nameKey;
		public int physicalDefense;
	}

	/// <summary>
	/// The order of waypoints is given by wayPointNo, not by array position, so a path needs
	/// sorting or a lookup by number.
	/// </summary>
	public class WPDCursedDockWayPoint
	{
		public int wayPointNo;
		public float xPosition;
		public float yPosition;
		public float zPosition;
	}

	/// <summary>
	/// Daily charge thresholds, with rewards in WPDDailyChargeEntryReward rows keyed by the same
	/// entryId.
	/// </summary>
	public class WPDDailyChargeEntry
	{
		public int chargeDia;
		public int entryId;
	}

	/// <summary>
	/// Identified by entryId and rewardNo together.
	/// </summary>
	public class WPDDailyChargeEntryReward
	{
		public int count;
		public int entryId;
		public int itemId;
		public int rewardNo;
	}

	/// <summary>
	/// Holds only exp and rewardId. The item lists are separate WPDDailyQuestRewardItem rows, and
	/// nothing here ties rewardItemGroupId to rewardId.
	/// </summary>
	public class WPDDailyQuestReward
	{
		public int exp;
		public int rewardId;
	}

	/// <summary>
	/// Several rows can share a rewardItemGroupId, each adding one item and count to that group.
	/// </summary>
	public class WPDDailyQuestRewardItem
	{
		public int count;
		public int itemId;
		public int rewardItemGroupId;
	}

	/// <summary>
	/// Adds starEssense to the exp of the plain daily quest reward.
	/// </summary>
	public class WPDDailyQuestRoundReward
	{
		public int exp;
		public int rewardId;
		public int starEssense;
	}

	/// <summary>
	/// Has the same shape as WPDDailyQuestRewardItem, but it is a separate class and a separate
	/// array.
	/// </summary>
	public class WPDDailyQuestRoundRewardItem
	{
		public int count;
		public int itemId;
		public int rewardItemGroupId;
	}

	/// <summary>
	/// Holds ownDia and unOwnDia as separate amounts for each day.
	/// </summary>
	public class WPDDay30DiaReward
	{
		public int day;
		public int ownDia;
		public int unOwnDia;
	}

	/// <summary>
	/// Each day has two item slots, a fixed one and another one, each with its own id and count.
	/// </summary>
	public class WPDDay30Reward
	{
		public int day;
		public int fixedItemCount;
		public int fixedItemId;
		public int itemCount;
		public int itemId;
	}

	/// <summary>
	/// Holds three name/key pairs: current, plain and recommend. The values per level for each
	/// entry are in WPDHeroLevelDeadTipHighLevelEntry.
	/// </summary>
	public class WPDDeadTipHighLevelEntry
	{
		public string currentName;
		public string currentNameKey;
		public int entryId;
		public string name;
		public string nameKey;
		public string recommendName;
		public string recommendNameKey;
	}

	/// <summary>
	/// A low-level tip applies over a minLevel to maxLevel range. displaySeq sets its position only
	/// for code that sorts by it.
	/// </summary>
	public class WPDDeadTipLowLevelEntry
	{
		public int displaySeq;
		public int entryId;
		public string iconName;
		public int maxLevel;
		public int minLevel;
		public string name;
		public string nameKey;
		public int repeatCount;
		public int requiredMenuActivationNo;
	}

	/// <summary>
	/// Holds only a start time and an end time, both strings that callers must parse.
	/// </summary>
	public class WPDDungeonKingEvent
	{
		public string endTime;
		public string startTime;
	}

	/// <summary>
	/// Each entry pairs a requiredClearCount with one item id and count.
	/// </summary>
	public class WPDDungeonKingEventEntry
	{
		public int entryId;
		public int itemCount;
		public int itemId;
		public int requiredClearCount;
	}

	/// <summary>
	/// The int field elemental is the id. WPDItem and WPDMonster carry an int with the same name.
	/// </summary>
	public class WPDElemental
	{
		public int elemental;
		public string name;
		public string nameKey;
	}

	/// <summary>
	/// Identified by setId. Each row gives how many equipped pieces (count) at which enchantLevel,
	/// and the attributes granted are in WPDEquippedGearEnchantSetBuff rows with the same setId.
	/// </summary>
	public class WPDEquippedGearEnchantSet
	{
		public int count;
		public int enchantLevel;
		public int setId;
	}

	public class WPDEquippedGearEnchantSetBuff
	{
		public int attrId;
		public int setId;
		public float value;
	}

	/// <summary>
	/// Like the enchant set but by grade, with a blessed flag. Two rows can differ by blessed
	/// alone.
	/// </summary>
	public class WPDEquippedGearGradeSet
	{
		public bool blessed;
		public int count;
		public int grade;
		public int setId;
	}

	public class WPDEquippedGearGradeSetBuff
	{
		public int attrId;
		public int setId;
		public float value;
	}

	/// <summary>
	/// requiredGold is a long and can pass int.MaxValue (2,147,483,647). A round is identified by
	/// continentId and round together.
	/// </summary>
	public class WPDEssenceExchangeRound
	{
		public int continentId;
		public int exp;
		public long requiredGold;
		public int round;
	}

	/// <summary>
	/// Exchange entries per continent and round. owned is a flag stored with each entry row.
	/// </summary>
	public class WPDEssenceExchangeRoundEntry
	{
		public int continentId;
		public int count;
		public int essenceCount;
		public int essenceItemId;
		public int itemId;
		public int monsterCharacterId;
		public string nameKey;
		public bool owned;
		public int round;
	}

	/// <summary>
	/// Reward rows per continent and round, told apart by entryNo.
	/// </summary>
	public class WPDEssenceExchangeRoundRewardEntry
	{
		public int continentId;
		public int count;
		public int entryNo;
		public int itemId;
		public bool owned;
		public int round;
	}

	/// <summary>
	/// Events carry a sortNo. The array order itself means nothing, so any ordered list must be
	/// sorted by sortNo.
	/// </summary>
	public class WPDEvent
	{
		public int eventId;
		public string eventNameKey;
		public int sortNo;
	}

	/// <summary>
	/// Unlike the tomb, these settings have no scene name or spawn area. Each dungeon is identified
	/// by expDungeonId.
	/// </summary>
	public class WPDExpDungeon
	{
		public int enterCount;
		public int expDungeonId;
		public int limitTime;
		public int locationId;
		public int requiredMainQuestId;
		public int rewardDuration;
		public int rewardPick2UnOwnDia;
		public int rewardPick3UnOwnDia;
		public int rewardPick4UnOwnDia;
		public int rewardPickAllUnOwnDia;
		public int startDelayTime;
		public float startXPosition;
		public float startYPosition;
		public float startZPosition;
		public int waveCount;
	}

	/// <summary>
	/// Identified by expDungeonId, tradition and rewardNo together.
	/// </summary>
	public class WPDExpDungeonAvailableReward
	{
		public int expDungeonId;
		public int itemId;
		public int rewardNo;
		public int tradition;
	}

	/// <summary>
	/// Clear grades compare play time with playTimeLimit. expRewardRate is an int.
	/// </summary>
	public class WPDExpDungeonClearGrade
	{
		public int expDungeonClearGradeId;
		public int expRewardRate;
		public int playTimeLimit;
	}

	/// <summary>
	/// This field is spelled recommandPower, while most sibling tables use recommendPower, so code
	/// reading it must use this exact spelling.
	/// </summary>
	public class WPDExpDungeonDifficulty
	{
		public int exp;
		public int expDungeonId;
		public int recommandPower;
		public int tradition;
	}

	/// <summary>
	/// Each face belongs to one hero through heroId.
	/// </summary>
	public class WPDFace
	{
		public int faceId;
		public int heroId;
		public string name;
		public string nameKey;
	}

	/// <summary>
	/// failRewardFactor is a float, while the reward pick prices are ints.
	/// </summary>
	public class WPDFallenCity
	{
		public int bossMonsterId;
		public int enterCount;
		public int exp;
		public float failRewardFactor;
		public int limitTime;
		public int locationId;
		public int maxMemberCount;
		public int ownGold;
		public int requiredMainQuestId;
		public int requiredMountTier;
		public int rewardDuration;
		public int rewardPick2UnOwnDia;
		public int rewardPick3UnOwnDia;
		public int rewardPick4UnOwnDia;
		public int rewardPickAllUnOwnDia;
		public string sceneName;
		public int startDelayTime;
		public float startRadius;
		public float startXPosition;
		public float startYPosition;
		public float startZPosition;
	}

	public class WPDFallenCityAvailableReward
	{
		public int itemId;
		public int rewardNo;
	}

	/// <summary>
	/// A hidden boss row names the boss monsterId and a requiredMonsterId with a count, grouped by
	/// arrangeId.
	/// </summary>
	public class WPDFallenCityHiddenBossMonster
	{
		public int arrangeId;
		public int monsterId;
		public int requiredMonsterCount;
		public int requiredMonsterId;
	}

	/// <summary>
	/// Each fame row pairs a point value with a title. Nothing here sorts the rows by point.
	/// </summary>
	public class WPDFame
	{
		public int fameId;
		public int point;
		public string title;
		public string titleKey;
	}

	/// <summary>
	/// Buff attributes per fame row, matched by fameId.
	/// </summary>
	public class WPDFameBuff
	{
		public int attrId;
		public int fameId;
		public float value;
	}

	/// <summary>
	/// rankingRewardInterval and waitingTime are floats, unlike most durations here, which are
	/// ints, so they can hold fractions.
	/// </summary>
	public class WPDFieldOfHonor
	{
		public int additionalChallengeUnOwnDia;
		public int freeChallengeCount;
		public int limitTime;
		public int locationId;
		public float rankingRewardInterval;
		public int requiredMainQuestId;
		public int rewardDuration;
		public string sceneName;
		public int startDelayTime;
		public float startXPosition;
		public float startYPosition;
		public float startZPosition;
		public float targetXPosition;
		public float targetYPosition;
		public float targetZPosition;
		public float waitingTime;
		public int waitingTimeResetUnOwnDia;
	}

	/// <summary>
	/// Rank bands from minRank to maxRank. For example, rank 7 matches a row with minRank 4 and
	/// maxRank 10 only if the reader checks minRank ≤ 7 ≤ maxRank. Overlaps and gaps are not
	/// prevented.
	/// </summary>
	public class WPDFieldOfHonorRankingReward
	{
		public int exp;
		public int maxRank;
		public int minRank;
	}

	/// <summary>
	/// Item payouts use the same rank-band key as WPDFieldOfHonorRankingReward, so one band can
	/// list several items.
	/// </summary>
	public class WPDFieldOfHonorRankingRewardItem
	{
		public int itemCount;
		public int itemId;
		public int maxRank;
		public int minRank;
	}

	/// <summary>
	/// The only event class with DateTime fields. If they are never set, both stay
	/// DateTime.MinValue.
	/// </summary>
	public class WPDFirstChargeEvent
	{
		public DateTime endTime;
		public DateTime startTime;
	}

	/// <summary>
	/// A row carries both item fields and pet fields next to an int type. Nothing here says which
	/// set applies to a given type.
	/// </summary>
	public class WPDFirstChargeEventReward
	{
		public int itemCount;
		public int itemId;
		public int petId;
		public int petInstanceId;
		public int rewardNo;
		public int type;
	}

	/// <summary>
	/// Each buff row carries both its display texts and one attrId with a float value.
	/// </summary>
	public class WPDFullMoonBuff
	{
		public int attrId;
		public int buffId;
		public string colorCode;
		public string description;
		public string descriptionKey;
		public string name;
		public string nameKey;
		public float value;
	}

	/// <summary>
	/// Mostly int and float settings. gearRuneInheritGold, guildMakeRequiredOwnGold and
	/// praiseTotalGold are longs, so they can pass int.MaxValue (2,147,483,647).
	/// </summary>
	public class WPDGameConfig
	{
		public bool autoBattleBaseSetting;
		public bool autoQuestBaseSetting;
		public float automaticHpPotionCoolTime;
		public int beadInventorySlotCount;
		public int beadMakeStepChangeUnOwnDia;
		public int beadSocketCount;
		public bool blessScrollEnabled;
		public int dailyQuestClearUnOwnDiaPerRound;
		public int dailyQuestRoundClearUnOwnDia;
		public int dailyQuestRoundCount;
		public int dailyQuestStarGradeUpGold;
		public float elementalLevelWeightingFactor;
		public int essenceExchangeDuration;
		public int essenceExchangeRoundCount;
		public int flyRequiredMainQuestId;
		public int fpRecoveryAmount;
		public int fpRecoveryInterval;
		/// <summary>
		/// The three compose bless rates are separate ints, and nothing here requires them to add
		/// up to any total.
		/// </summary>
		public int gearComposeBlessRate1;
		public int gearComposeBlessRate2;
		public int gearComposeBlessRate3;
		public long gearRuneInheritGold;
		public int gearRuneInheritGoldRate;
		public int gearRuneInheritUnOwnDia;
		public int guildBreakUpDelayTime;
		public int guildBreakUpInformInterval;
		public int guildBuffLevelMax;
		public int guildExecutiveMemberCount;
		public int guildJoinInterval;
		public int guildMakeRequiredHeroLevel;
		public long guildMakeRequiredOwnGold;
		public int guildMemberMaxCount;
		/// <summary>
		/// guildNameRegex and nameRegex are stored as plain strings. Nothing here compiles or
		/// checks them.
		/// </summary>
		public string guildNameRegex;
		public int guildRequiredMainQuestId;
		public float helpDisplayDuration;
		public float helpDisplayInterval;
		public int heroHighLevelMinLevel;
		public int inventorySlotMaxCount;
		public bool languageChatEnabled;
		public float manualHpPotionCoolTime;
		public float marketFeeRate;
		public bool marketPetSaleable;
		public int marketRegistLimitCount;
		public int maxBlockFriendCount;
		public int maxDailyGoldBarUseCount;
		public int maxEnemyFriendCount;
		public int maxFriendCount;
		public float monsterReturnDistance;
		public int mountEnchantRequiredMainQuestId;
		public string nameRegex;
		public int partyDungeonAdInterval;
		public int partyInvitationLifetime;
		public bool partyInvitationPopUpDisplayed;
		public int partyMemberMaxCount;
		public int partyRequestReceiveMaxCount;
		public int petEquipSlotCount;
		public int petInventorySlotCount;
		public int pick1xUnOwnDia;
		public int pickCostume10xUnOwnDia;
		public int pickCostume1xUnOwnDia;
		public int pickFreeInterval;
		public int pickPet10xUnOwnDia;
		public int pickPet1xUnOwnDia;
		public int pickPetFreeInterval;
		public int pickPetWarehouseSlotCount;
		public int pickWarehouseSlotCount;
		public long praiseTotalGold;
		public int praiseTotalGoldExp;
		public int praiseTotalGoldFame;
		public int praiseUnOwnDia;
		public int praiseUnOwnDiaExp;
		public int praiseUnOwnDiaFame;
		public int resurrectionUnOwnDia;
		/// <summary>
		/// serverTime is a string, so any comparison with clock values needs parsing first.
		/// </summary>
		public string serverTime;
		public int storyDungeonEnterCount;
		public int storyDungeonLimitTime;
		public int storyDungeonRewardDuration;
		public int suppressionQuestRewardOwnDia;
		public int suppressionQuestRoundCount;
		public int surroundingPartyMaxCount;
		public int surroundingUserMaxCount;
		public float takeoffMotionDuration;
		public int townWaitingPkPointDecAmount;
		public int townWaitingPkPointDecInterval;
		public int tradeRequestDuration;
		public int tradeSlotCount;
		public int training2xExpGold;
		public int training2xExpInterval;
		public int training4xExpInterval;
		public int training4xExpUnOwnDia;
		public int trainingStartDelayTime;
		public int trainingTimeMaxAmount;
		public int warehouseSlotMaxCount;
	}

	public class WPDGameTip
	{
		public string description;
		public string descriptionKey;
		public string imageName;
		public int tipNo;
	}

	/// <summary>
	/// nextTierGearId points at another WPDGear row by gearId, and a chain of tiers is followed
	/// through it. Nothing here guards against a missing target or a loop.
	/// </summary>
	public class WPDGear
	{
		public int attackMotionCount;
		public float attackRange;
		public string description;
		public string descriptionKey;
		public int gearId;
		public int gearType;
		public int heroId;
		/// <summary>
		/// Nothing checks that minSocketCount is no greater than maxSocketCount.
		/// </summary>
		public int maxSocketCount;
		public int minSocketCount;
		public string name;
		public string nameKey;
		public int nextTierGearId;
		public int requiredAgility;
		public int requiredHeroLevel;
		public int requiredIntelligence;
		public int requiredStamina;
		public int requiredStrength;
		public int tier;
		public bool twoHand;
	}

	/// <summary>
	/// Attribute ranges per gear as float minValue and maxValue. type sets rows apart for the same
	/// gearId and attrId.
	/// </summary>
	public class WPDGearAttr
	{
		public int attrId;
		public int gearId;
		public float maxValue;
		public float minValue;
		public int type;
	}

	/// <summary>
	/// Identified by gearId, attrEnchantLevel and attrId together.
	/// </summary>
	public class WPDGearAttrEnchantLevelAttr
	{
		public int attrEnchantLevel;
		public int attrId;
		public int gearId;
		public float value;
	}

	/// <summary>
	/// Gold is a long, while goldRate and unOwnDia are ints. One row per attrEnchantLevel.
	/// </summary>
	public class WPDGearAttrEnchantLevelInheritRecipe
	{
		public int attrEnchantLevel;
		public long gold;
		public int goldRate;
		public int unOwnDia;
	}

	/// <summary>
	/// Cost per attrEnchantLevel in gold and material count. The material item id is
	/// WPDGearType.attrEnchantMaterialItemId.
	/// </summary>
	public class WPDGearAttrEnchantRecipe
	{
		public int attrEnchantLevel;
		public long gold;
		public int materialItemCount;
	}

	/// <summary>
	/// Compose cost per tier in magicPowder only.
	/// </summary>
	public class WPDGearComposeRecipe
	{
		public int magicPowder;
		public int tier;
	}

	/// <summary>
	/// Disassembly output per tier and grade, with acquireRate and a minAmount to maxAmount range
	/// that nothing checks for order.
	/// </summary>
	public class WPDGearDisassembleResult
	{
		public int acquireItemId;
		public int acquireRate;
		public int grade;
		public int maxAmount;
		public int minAmount;
		public int tier;
	}

	/// <summary>
	/// dia is a long here, while most dia costs elsewhere are ints.
	/// </summary>
	public class WPDGearElementalChangeRecipe
	{
		public long dia;
		public int elementalLevel;
	}

	/// <summary>
	/// Per elementalLevel, it gives a card count, gold as a long and an int successRate.
	/// </summary>
	public class WPDGearElementalEnchantRecipe
	{
		public int cardCount;
		public int elementalLevel;
		public long gold;
		public int successRate;
	}

	/// <summary>
	/// Maps elementalLevel to an int value. WPDGameConfig.elementalLevelWeightingFactor is a
	/// separate float.
	/// </summary>
	public class WPDGearElementalLevel
	{
		public int elementalLevel;
		public int value;
	}

	/// <summary>
	/// Inherit cost per elementalLevel, gold only.
	/// </summary>
	public class WPDGearElementalLevelInheritRecipe
	{
		public int elementalLevel;
		public long gold;
	}

	/// <summary>
	/// Identified by gearId, enchantLevel and attrId together.
	/// </summary>
	public class WPDGearEnchantLevelAttr
	{
		public int attrId;
		public int enchantLevel;
		public int gearId;
		public float value;
	}

	/// <summary>
	/// Has the same fields as the attribute enchant inherit recipe, keyed by enchantLevel.
	/// </summary>
	public class WPDGearEnchantLevelInheritRecipe
	{
		public int enchantLevel;
		public long gold;
		public int goldRate;
		public int unOwnDia;
	}

	/// <summary>
	/// One enchant step can need two material items, orichalcum and protection scrolls, each as its
	/// own id and count pair. Item ids set to 0 are just the int default.
	/// </summary>
	public class WPDGearEnchantRecipe
	{
		public int enchantLevel;
		public long gold;
		public int material1ItemCount;
		public int material1ItemId;
		public int material2ItemCount;
		public int material2ItemId;
		public int orichalcumCount;
		public int orichalcumId;
		public int protectionScrollCount;
		public int successRate;
	}

	/// <summary>
	/// Identified by gearId and grade together, giving the maximum durability and skill degree.
	/// </summary>
	public class WPDGearGrade
	{
		public int gearId;
		public int grade;
		public int maxDurability;
		public int maxSkillDegree;
	}

	/// <summary>
	/// Disassembly by gearId and grade, yielding magicPowder only.
	/// </summary>
	public class WPDGearGradeDisassembleResult
	{
		public int gearId;
		public int grade;
		public int magicPowder;
	}

	/// <summary>
	/// Each rune maps to one attrId and the material item used to make it.
	/// </summary>
	public class WPDGearRune
	{
		public int attrId;
		public int materialItemId;
		public int runeId;
	}

	/// <summary>
	/// Rune enchant cost per tier and grade.
	/// </summary>
	public class WPDGearRuneEnchantRecipe
	{
		public long gold;
		public int grade;
		public int materialItemCount;
		public int tier;
	}

	/// <summary>
	/// The highest rune value per gearId, grade and runeId, as a float.
	/// </summary>
	public class WPDGearRuneEnchantSetting
	{
		public int gearId;
		public int grade;
		public float maxValue;
		public int runeId;
	}

	/// <summary>
	/// Skill degree steps per gearId and grade. offenseFactor is a float.
	/// </summary>
	public class WPDGearSkillDegreeStep
	{
		public int gearId;
		public int grade;
		public float offenseFactor;
		public int requiredSkillDegree;
		public int step;
	}

	/// <summary>
	/// Per tier, a flag for attribute enchanting and a maximum elemental level.
	/// </summary>
	public class WPDGearTier
	{
		public bool attrEnchantEnabled;
		public int maxElementalLevel;
		public int tier;
	}

	/// <summary>
	/// gold is an int here, while most other gold costs are longs, so this field cannot hold values
	/// above 2,147,483,647.
	/// </summary>
	public class WPDGearTranscendRecipe
	{
		public int gold;
		public int grade;
		public int jewelCount;
		public int jewelId;
		public int shineOrichalcumCount;
		public int shineOrichalcumId;
		public int successRate;
	}

	/// <summary>
	/// attrEnchantEnabled appears on both WPDGearType and WPDGearTier. Nothing here says how the
	/// two flags combine.
	/// </summary>
	public class WPDGearType
	{
		public bool attrEnchantEnabled;
		public int attrEnchantMaterialItemId;
		public int category;
		public int gearType;
		public string name;
		public string nameKey;
		public bool runeEnchantEnabled;
	}

	/// <summary>
	/// Each row links one gearType to one runeId. Several rows give a gear type several runes.
	/// </summary>
	public class WPDGearTypeRune
	{
		public int gearType;
		public int runeId;
	}

	/// <summary>
	/// Beside start and spawn areas it has a target area. waveCount and waveInterval are separate
	/// ints.
	/// </summary>
	public class WPDGoldDungeon
	{
		public int enterCount;
		public int goldDungeonId;
		public int limitTime;
		public int locationId;
		public int requiredMainQuestId;
		public int rewardDuration;
		public int spawnInterval;
		public float spawnRadius;
		public float spawnXPosition;
		public float spawnYPosition;
		public float spawnZPosition;
		public int startDelayTime;
		public float startRadius;
		public float startXPosition;
		public float startYPosition;
		public float startZPosition;
		public float targetRadius;
		public float targetXPosition;
		public float targetYPosition;
		public float targetZPosition;
		public int waveCount;
		public int waveInterval;
	}

	/// <summary>
	/// Identified by goldDungeonId, tradition and rewardNo together.
	/// </summary>
	public class WPDGoldDungeonAvailableReward
	{
		public int goldDungeonId;
		public int itemId;
		public int rewardNo;
		public int tradition;
	}

	/// <summary>
	/// Uses the recommandPower spelling, like WPDExpDungeonDifficulty.
	/// </summary>
	public class WPDGoldDungeonDifficulty
	{
		public int goldDungeonId;
		public int recommandPower;
		public int tradition;
	}

	/// <summary>
	/// Besides the start area it defines a safezone as a radius plus a position triple.
	/// </summary>
	public class WPDGouthanMine
	{
		public int locationId;
		public int miningCount;
		public bool pkEnabled;
		public int requiredMainQuestId;
		public float safezoneRadius;
		public float safezoneXPosition;
		public float safezoneYPosition;
		public float safezoneZPosition;
		public float startRadius;
		public float startXPosition;
		public float startYPosition;
		public float startZPosition;
	}

	/// <summary>
	/// startTime and endTime are ints, and rewardFactor is a float. Nothing checks that startTime
	/// comes before endTime.
	/// </summary>
	public class WPDGouthanMineEventSchedule
	{
		public int endTime;
		public float rewardFactor;
		public int scheduleId;
		public int startTime;
	}

	/// <summary>
	/// A mineral row lists its gold, dia and magicPowder yields with timing and range values.
	/// </summary>
	public class WPDGouthanMineMineral
	{
		public int magicPowder;
		public int mineralId;
		public int miningDuration;
		public float miningRange;
		public string name;
		public string nameKey;
		public int ownDia;
		public int ownGold;
		public int regenDuration;
		public int size;
		public int type;
	}

	/// <summary>
	/// Placement rows with full X/Y/Z rotation as well as position, grouped by arrangeId.
	/// </summary>
	public class WPDGouthanMineMineralArrange
	{
		public int arrangeId;
		public int mineralId;
		public float xPosition;
		public float xRotation;
		public float yPosition;
		public float yRotation;
		public float zPosition;
		public float zRotation;
	}

	/// <summary>
	/// Per grade, the cap on gear attribute enchant level and a rune enchant flag. WPDGearType has
	/// its own runeEnchantEnabled.
	/// </summary>
	public class WPDGrade
	{
		public int grade;
		public int maxGearAttrEnchantLevel;
		public string name;
		public string nameKey;
		public bool runeEnchantEnabled;
	}

	/// <summary>
	/// Growth entries carry only text. The numbers per level are in WPDHeroLevelGrowthEntry, keyed
	/// by the same entryId.
	/// </summary>
	public class WPDGrowthEntry
	{
		public string description;
		public string descriptionKey;
		public int entryId;
	}

	/// <summary>
	/// Holds maxMemberCount and maxMemberCountPerGuild as separate caps. Nothing checks how they
	/// compare.
	/// </summary>
	public class WPDGuildBattlefield
	{
		public int limitTime;
		public int locationId;
		public int maxMemberCount;
		public int maxMemberCountPerGuild;
		public int maxPlayCount;
		public int openTime;
		public int pointPerKill;
		public int recommendPower;
		public int requiredMainQuestId;
		public int requiredMountTier;
		public int resurrectionInvincibleTime;
		public int rewardDuration;
		public string sceneName;
		public int startDelayTime;
		public float startRadius;
		public float startXPosition;
		public float startYPosition;
		public float startZPosition;
	}

	/// <summary>
	/// Like the arena rewards, itemId is a long.
	/// </summary>
	public class WPDGuildBattlefieldAvailableReward
	{
		public long itemId;
		public int rewardNo;
	}

	/// <summary>
	/// Attribute and value pairs applied to the winner.
	/// </summary>
	public class WPDGuildBattlefieldWinnerBuff
	{
		public int attrId;
		public float value;
	}

	/// <summary>
	/// isGuildLevel sets guild-level buffs apart from others. The data per level is in
	/// WPDGuildBuffLevel rows keyed by buffId.
	/// </summary>
	public class WPDGuildBuff
	{
		public int buffId;
		public int consumeGuildPoint;
		public bool isGuildLevel;
		public string name;
		public string nameKey;
	}

	/// <summary>
	/// Identified by buffId and level together. factor is a float, and the two required amounts are
	/// ints.
	/// </summary>
	public class WPDGuildBuffLevel
	{
		public int buffId;
		public int duration;
		public float factor;
		public int level;
		public int requiredUnOwnGold;
		public int requiredWaterOfLife;
	}

	/// <summary>
	/// Each donation entry gives an amount, a dailyLimit and the guildPoint granted.
	/// </summary>
	public class WPDGuildDonationEntry
	{
		public int amount;
		public int dailyLimit;
		public int entryId;
		public int guildPoint;
	}

	/// <summary>
	/// A guild dungeon row with its scene, spawn monster and start area.
	/// </summary>
	public class WPDGuildDungeon
	{
		public int dungeonId;
		public int locationId;
		public string sceneName;
		public int spawnMonsterId;
		public float startRadius;
		public float startXPosition;
		public float startYPosition;
		public float startZPosition;
	}

	/// <summary>
	/// Identified by dungeonId and rewardNo together.
	/// </summary>
	public class WPDGuildDungeonAvailableReward
	{
		public int dungeonId;
		public int itemId;
		public int rewardNo;
	}

	public class WPDGuildMemberGrade
	{
		public int guildMemberGrade;
		public string name;
		public string nameKey;
	}

	/// <summary>
	/// Products are gated by requiredGuildLevel, limited by dailyChangeLimit and ordered only by
	/// sortNo.
	/// </summary>
	public class WPDGuildProduct
	{
		public int count;
		public int dailyChangeLimit;
		public int guildPoint;
		public int itemId;
		public int productId;
		public int requiredGuildLevel;
		public int sortNo;
	}

	/// <summary>
	/// Holds display limits and requirements as separate pairs of hero level and main quest.
	/// </summary>
	public class WPDHelpEntry
	{
		public string description;
		public string descriptionKey;
		public int displayLimitHeroLevel;
		public int displayLimitMainQuestId;
		public int entryId;
		public string imageName;
		public int requiredHeroLevel;
		public int requiredMainQuestId;
		public string title;
		public string titleKey;
		public int type;
	}

	/// <summary>
	/// Base stats per hero. The values per level are in WPDHeroLevel, keyed by heroId.
	/// </summary>
	public class WPDHero
	{
		public float attackRange;
		public string description;
		public string descriptionKey;
		public int heroId;
		public float hitRange;
		public string name;
		public string nameKey;
		public int statAgility;
		public int statIntelligence;
		public int statStamina;
		public int statStrength;
	}

	/// <summary>
	/// Identified by heroId and achieveId together, with the attributes in WPDHeroAchieveBuff.
	/// </summary>
	public class WPDHeroAchieve
	{
		public int achieveId;
		public int heroId;
		public int point;
		public string title;
		public string titleKey;
	}

	public class WPDHeroAchieveBuff
	{
		public int achieveId;
		public int attrId;
		public int heroId;
		public float value;
	}

	/// <summary>
	/// requiredLevelUpExp is a long, so a level can need more than 2,147,483,647 exp, for example
	/// 3,000,000,000. Any int variable it is copied into needs a cast and can overflow.
	/// </summary>
	public class WPDHeroLevel
	{
		public int accuracy;
		public float attackSpeed;
		public int block;
		public int critical;
		public int dodge;
		public int heroId;
		public int hpRecovery;
		public int level;
		public int magicalDefense;
		public int magicalOffense;
		public int maxHp;
		public int maxMp;
		public float moveSpeed;
		public int mpRecovery;
		public int physicalDefense;
		public int physicalOffense;
		public int recommendBattlePower;
		public long requiredLevelUpExp;
		public int tradition;
	}

	/// <summary>
	/// Values for each dead-tip entry at each hero level, keyed by entryId and level.
	/// </summary>
	public class WPDHeroLevelDeadTipHighLevelEntry
	{
		public int entryId;
		public int level;
		public int value;
	}

	/// <summary>
	/// Has the same shape as the dead-tip level table, but for growth entries.
	/// </summary>
	public class WPDHeroLevelGrowthEntry
	{
		public int entryId;
		public int level;
		public int value;
	}

	/// <summary>
	/// A set gear row per heroId names a gear with its tier, grade and enchantLevel.
	/// </summary>
	public class WPDHeroSetGear
	{
		public int enchantLevel;
		public int gearId;
		public int grade;
		public int heroId;
		public int tier;
	}

	/// <summary>
	/// The as_-prefixed fields form one group beside abnormalStateId. The base fields hold both
	/// factor and factorPerLevel, and both mp and mpPerLevel, but no formula that combines them.
	/// </summary>
	public class WPDHeroSkill
	{
		public int abnormalStateId;
		public int anchorType;
		public int angle;
		public float areaDistance;
		public int areaType;
		public int as_buffType;
		public float as_duration;
		public string as_effect;
		public int as_effectHeight;
		public float as_factor;
		public float as_factorPerLevel;
		public int as_hitCount;
		public bool as_isCasterOverlap;
		public bool as_isOtherOverlap;
		public bool as_resetEnabled;
		public string as_sound;
		public int as_type;
		public float as_value1;
		public string castEffect;
		public float castRange;
		public string castSound;
		public float coolTime;
		public bool damaged;
		public string description;
		public string descriptionKey;
		public float duration;
		public float factor;
		public float factorPerLevel;
		public float height;
		public int heroId;
		public int heroSkillId;
		public int hitCount;
		public float hitDelay;
		public string hitEffect;
		public int hitEffectHeight;
		public string hitSound;
		public int hitTarget;
		public int mp;
		public int mpPerLevel;
		public string name;
		public string nameKey;
		public string projectileEffect;
		public float projectileRange;
		public float projectileSpeed;
		public float radius;
		public float range;
		public int requiredHeroLevel;
		public string skillEffect;
		public int skillType;
		public float width;
	}

	/// <summary>
	/// price is a string, while the dia amounts are ints, so the price text is not used in
	/// arithmetic here.
	/// </summary>
	public class WPDInAppProduct
	{
		public int firstPurchaseDiscountRate;
		public int firstPurchaseOwnDia;
		public int inAppProductId;
		public string inAppProductKey;
		public bool isAvailableFirstPurchase;
		public string price;
		public int unOwnDia;
	}

	/// <summary>
	/// Gives one priceString per product and storeType, so one product can have several price rows.
	/// </summary>
	public class WPDInAppProductPrice
	{
		public int inAppProductId;
		public string priceString;
		public int storeType;
	}

	/// <summary>
	/// Slot extension per slotNo, with a requiredTime and a dia cost.
	/// </summary>
	public class WPDInventorySlotExtendRecipe
	{
		public int requiredTime;
		public int slotNo;
		public int unOwnDia;
	}

	/// <summary>
	/// cs_requiredHeroLevel is the only nullable int here. null is different from 0, so check
	/// HasValue before using .Value.
	/// </summary>
	public class WPDItem
	{
		public int? cs_requiredHeroLevel;
		public string description;
		public string descriptionKey;
		public int elemental;
		public int grade;
		public int itemId;
		public int itemType;
		public bool manualUseEnabled;
		public int maxQuantity;
		public bool multipleUsable;
		public string name;
		public string nameKey;
		/// <summary>
		/// The ru_-prefixed fields form their own group. value1 to value3 are generic ints whose
		/// meaning is not given in this class.
		/// </summary>
		public int ru_attrId;
		public int ru_attrValue;
		public int ru_grade;
		public bool saleable;
		public int sellingPrice;
		public bool usable;
		public int value1;
		public int value2;
		public int value3;
	}

	/// <summary>
	/// A per-type daily use cap. WPDItem.itemType carries the same int.
	/// </summary>
	public class WPDItemType
	{
		public int dailyUseMaxCount;
		public int itemType;
		public string name;
		public string nameKey;
	}

	/// <summary>
	/// Combines count pieces of jewelPieceId plus requiredGold, a long, to make itemId.
	/// </summary>
	public class WPDJewelRecipe
	{
		public int count;
		public int itemId;
		public int jewelPieceId;
		public long requiredGold;
	}

	/// <summary>
	/// Like the guild battlefield, but with a cap per job instead of per guild.
	/// </summary>
	public class WPDJobBattlefield
	{
		public int limitTime;
		public int locationId;
		public int maxMemberCount;
		public int maxMemberCountPerJob;
		public int maxPlayCount;
		public int openTime;
		public int pointPerKill;
		public int recommendPower;
		public int requiredMainQuestId;
		public int requiredMountTier;
		public int rewardDuration;
		public string sceneName;
		public int startDelayTime;
		public float startRadius;
		public float startXPosition;
		public float startYPosition;
		public float startZPosition;
	}

	/// <summary>
	/// Job battlefield rewards also use a long itemId.
	/// </summary>
	public class WPDJobBattlefieldAvailableReward
	{
		public long itemId;
		public int rewardNo;
	}

	public class WPDJobBattlefieldWinnerBuff
	{
		public int attrId;
		public float value;
	}

	/// <summary>
	/// Has the same fields as the other master events, with string times.
	/// </summary>
	public class WPDLevelUpMasterEvent
	{
		public string description;
		public string descriptionKey;
		public string endTime;
		public string name;
		public string nameKey;
		public string rewardEndTime;
		public string rewardStartTime;
		public string startTime;
	}

	/// <summary>
	/// Each entry has a requiredHeroLevel and a limitCount. Its rewards are rows keyed by entryId.
	/// </summary>
	public class WPDLevelUpMasterEventEntry
	{
		public int entryId;
		public int limitCount;
		public int requiredHeroLevel;
	}

	/// <summary>
	/// Identified by entryId and rewardNo together.
	/// </summary>
	public class WPDLevelUpMasterEventEntryReward
	{
		public int count;
		public int entryId;
		public int itemId;
		public int rewardNo;
	}

	/// <summary>
	/// Holds a start and end time as strings plus an int rewardDay.
	/// </summary>
	public class WPDLevelUpPackageEvent
	{
		public string endTime;
		public int rewardDay;
		public string startTime;
	}

	public class WPDLevelUpPackageEvent2
	{
		public string endTime;
		public int rewardDay;
		public string startTime;
	}

	/// <summary>
	/// Beside amount and moneyType, it carries an item id and count that the other package entries
	/// lack.
	/// </summary>
	public class WPDLevelUpPackageEvent2Entry
	{
		public int amount;
		public int entryId;
		public int itemCount;
		public int itemId;
		public int moneyType;
		public int requiredHeroLevel;
	}

	public class WPDLevelUpPackageEvent3
	{
		public string endTime;
		public int rewardDay;
		public string startTime;
	}

	/// <summary>
	/// Has the same fields as WPDLevelUpPackageEventEntry, but it is a separate class.
	/// </summary>
	public class WPDLevelUpPackageEvent3Entry
	{
		public int amount;
		public int entryId;
		public int moneyType;
		public int requiredHeroLevel;
	}

	public class WPDLevelUpPackageEventEntry
	{
		public int amount;
		public int entryId;
		public int moneyType;
		public int requiredHeroLevel;
	}

	/// <summary>
	/// A named place inside a continent, with a position triple.
	/// </summary>
	public class WPDLinkPlace
	{
		public int continentId;
		public int locationId;
		public string name;
		public string nameKey;
		public int placeId;
		public float xPosition;
		public float yPosition;
		public float zPosition;
	}

	/// <summary>
	/// moneyBuffEnabled is set per location. Other tables refer to locations by locationId.
	/// </summary>
	public class WPDLocation
	{
		public int locationId;
		public bool moneyBuffEnabled;
		public string name;
		public string nameKey;
	}

	/// <summary>
	/// Stores its buff display name and key here, while the buff's attributes are in
	/// WPDMainChapterBuff keyed by chapterId.
	/// </summary>
	public class WPDMainChapter
	{
		public string buffName;
		public string buffNameKey;
		public int chapterId;
		public string description;
		public string descriptionKey;
		public int mainQuestCount;
		public string name;
		public string nameKey;
	}

	public class WPDMainChapterBuff
	{
		public int attrId;
		public int chapterId;
		public float value;
	}

	/// <summary>
	/// Pairs a main quest id with an opaque token string, and nothing here reads the token.
	/// </summary>
	public class WPDMainQuestAdjustToken
	{
		public int mainQuestId;
		public string token;
	}

	/// <summary>
	/// A single recipe combining two piece types with requiredGold as an int, unlike the long gold
	/// fields of the jewel and rune recipes.
	/// </summary>
	public class WPDMarbleRecipe
	{
		public int marblePieceCount;
		public int marblePieceId;
		public int questionPieceCount;
		public int questionPieceId;
		public int requiredGold;
		public int successRate;
	}

	/// <summary>
	/// Categories form levels through depth, group and subCategoryGroup. The class alone does not
	/// build any tree.
	/// </summary>
	public class WPDMarketCategory
	{
		public int categoryId;
		public int depth;
		public int group;
		public string name;
		public string nameKey;
		public int subCategoryGroup;
	}

	/// <summary>
	/// Menu activations are identified by activationNo and gated by requiredMainQuestId.
	/// </summary>
	public class WPDMenuActivation
	{
		public int activationNo;
		public string description;
		public string descriptionKey;
		public int displayType;
		public int iconId;
		public int menuType;
		public int requiredMainQuestId;
		public string title;
		public string titleKey;
	}

	/// <summary>
	/// A buff bought for a price in a given moneyType, lasting for duration. Its attributes are
	/// WPDMoneyBuffAttr rows with the same buffId.
	/// </summary>
	public class WPDMoneyBuff
	{
		public int buffId;
		public int duration;
		public int moneyType;
		public string name;
		public string nameKey;
		public int price;
	}

	public class WPDMoneyBuffAttr
	{
		public int attrId;
		public int buffId;
		public float value;
	}

	/// <summary>
	/// Has both monsterId and monsterCharacterId, and one monsterSkillId per monster.
	/// </summary>
	public class WPDMonster
	{
		public int accuracy;
		public float activityRange;
		public int addDamage;
		public float attackRange;
		public float attackSpeed;
		public int block;
		public int critical;
		public int damageReduction;
		public int damageReflex;
		public int dodge;
		public int elemental;
		public int elementalLevel;
		public float hitRange;
		public int hpPerHit;
		public int hpRecovery;
		public bool knockBackImmune;
		public int level;
		public int magicalDefense;
		public int magicalOffense;
		public int maxHp;
		public int monsterCharacterId;
		public int monsterId;
		public int monsterSkillId;
		public float moveSpeed;
		public string name;
		public string nameKey;
		public int physicalDefense;
		public int physicalOffense;
		public float scale;
		public float visibilityDistance;
	}

	/// <summary>
	/// Attribute bonuses per continent.
	/// </summary>
	public class WPDMonsterBookContinentBuff
	{
		public int attrId;
		public int continentId;
		public float value;
	}

	/// <summary>
	/// Has the same layout as the hero skill, without the as_ group or the per-level fields. It
	/// also has no descriptionKey.
	/// </summary>
	public class WPDMonsterSkill
	{
		public int anchorType;
		public int angle;
		public float areaDistance;
		public int areaType;
		public string castEffect;
		public float castRange;
		public string castSound;
		public float coolTime;
		public string description;
		public float duration;
		public float factor;
		public float height;
		public int hitCount;
		public float hitDelay;
		public string hitEffect;
		public int hitEffectHeight;
		public string hitSound;
		public int hitTarget;
		public int monsterSkillId;
		public string projectileEffect;
		public float projectileRange;
		public float projectileSpeed;
		public float radius;
		public float range;
		public string skillEffect;
		public int skillType;
		public float width;
	}

	/// <summary>
	/// Enchant and evolution each have their own material, counts and exp thresholds per mount
	/// tier.
	/// </summary>
	public class WPDMountTier
	{
		public int enchantExp;
		public int enchantJackpotExp;
		public int enchantLevelUpRequiredExp;
		public int enchantMaterialItemCount;
		public int enchantMaterialItemId;
		public int evolutionExp;
		public int evolutionMaterialItemCount;
		public int evolutionMaterialItemId;
		public int evolutionTierUpRequiredExp;
		public bool freeFlyEnabled;
		public string name;
		public string nameKey;
		public int tier;
	}

	/// <summary>
	/// Every stat, even maxHP, is a float here, while hero and pet levels use ints. Note the
	/// spelling maxHP versus maxHp elsewhere.
	/// </summary>
	public class WPDMountTierLevel
	{
		public float accuracy;
		public float dodge;
		public float fpConsume;
		public float hpPerHit;
		public int level;
		public float magicalDefense;
		public float magicalOffense;
		public float maxHP;
		public float moveSpeed;
		public float physicalDefense;
		public float physicalOffense;
		public int tier;
	}

	/// <summary>
	/// Stores only yRotation, while mineral arrangements store all three rotations.
	/// </summary>
	public class WPDNpc
	{
		public int continentId;
		public string description;
		public string descriptionKey;
		public string name;
		public string nameKey;
		public int npcId;
		public float xPosition;
		public float yPosition;
		public float yRotation;
		public float zPosition;
	}

	public class WPDPattern
	{
		public string description;
		public string descriptionKey;
		public float duration;
		public int grade;
		public float lootingRange;
		public string name;
		public string nameKey;
		public int patternId;
	}

	/// <summary>
	/// Links a pet to a hero and to a phaseId. WPDPetPhase holds only that id.
	/// </summary>
	public class WPDPet
	{
		public int heroId;
		public string name;
		public string nameKey;
		public int petId;
		public int phaseId;
		public int requiredHeroLevel;
		public bool ridable;
		public float viewScale;
	}

	public class WPDPetEquippedSlotExtendRecipe
	{
		public int slotId;
		public int unOwnDia;
	}

	/// <summary>
	/// Stats per petId and level, plus heart and dia amounts for levelling and disassembly.
	/// </summary>
	public class WPDPetLevel
	{
		public int accuracy;
		public int addDamage;
		public int disassembleHeart;
		public int dodge;
		public int hpAmp;
		public int hpPerHit;
		public int level;
		public int magicalDefense;
		public int magicalOffense;
		public int maxHp;
		public float moveSpeed;
		public int petId;
		public int physicalDefense;
		public int physicalOffense;
		public int qualityDisassembleHeart;
		public int qualityDisassembleUnOwnDia;
		public int requiredHeart;
	}

	public class WPDPetPhase
	{
		public int phaseId;
	}

	/// <summary>
	/// Products are grouped by storeId and categoryId and ordered by sortNo.
	/// </summary>
	public class WPDPickCostumeAvailableProduct
	{
		public int categoryId;
		public int itemId;
		public int sortNo;
		public int storeId;
	}

	/// <summary>
	/// linkedPortalId names another WPDPortal row by portalId. Nothing here checks that the link
	/// exists or points back.
	/// </summary>
	public class WPDPortal
	{
		public int continentId;
		public int linkedPortalId;
		public string name;
		public string nameKey;
		public int portalId;
		public float startXPosition;
		public float startYPosition;
		public float startZPosition;
	}

	public class WPDPvpMode
	{
		public string description;
		public string descriptionKey;
		public string name;
		public string nameKey;
		public int pvpModeId;
	}

	/// <summary>
	/// A region inside a continent, with its start position.
	/// </summary>
	public class WPDRegion
	{
		public int continentId;
		public string name;
		public string nameKey;
		public int regionId;
		public float startXPosition;
		public float startYPosition;
		public float startZPosition;
	}

	/// <summary>
	/// Has the same shape as WPDJewelRecipe, but takes rune pieces.
	/// </summary>
	public class WPDRuneRecipe
	{
		public int count;
		public int itemId;
		public long requiredGold;
		public int runePieceId;
	}

	/// <summary>
	/// Holds no scene or position. Those are kept per floor in WPDSecretChamberFloor.
	/// </summary>
	public class WPDSecretChamber
	{
		public int beadPowder;
		public float clearCrackRewardFactor;
		public int enterCount;
		public int exp;
		public float failRewardFactor;
		public int limitTime;
		public int locationId;
		public int maxMemberCount;
		public int ownGold;
		public int requiredMainQuestId;
		public int requiredMountTier;
		public int rewardDuration;
		public int startDelayTime;
	}

	public class WPDSecretChamberAvailableReward
	{
		public int itemId;
		public int rewardNo;
	}

	/// <summary>
	/// Each floor carries its own scene name, monster and start area.
	/// </summary>
	public class WPDSecretChamberFloor
	{
		public int floor;
		public int monsterId;
		public string name;
		public string nameKey;
		public string sceneName;
		public float startRadius;
		public float startXPosition;
		public float startYPosition;
		public float startZPosition;
	}

	/// <summary>
	/// Portals per floor with a position triple, identified by floor and portalId.
	/// </summary>
	public class WPDSecretChamberFloorPortal
	{
		public int floor;
		public int portalId;
		public float xPosition;
		public float yPosition;
		public float zPosition;
	}

	/// <summary>
	/// Combines moonstone and orichalcum items plus requiredGold, a long, into itemId.
	/// </summary>
	public class WPDShineOrichalcumRecipe
	{
		public int itemId;
		public int moonstoneCount;
		public int moonstoneId;
		public int orichalcumCount;
		public int orichalcumId;
		public long requiredGold;
	}

	/// <summary>
	/// A sky dungeon row belongs to a continent and needs requiredConsumeFp besides quest and mount
	/// requirements.
	/// </summary>
	public class WPDSkyDungeon
	{
		public int continentId;
		public int dungeonId;
		public int limitTime;
		public int locationId;
		public int maxMemberCount;
		public string name;
		public string nameKey;
		public int requiredConsumeFp;
		public int requiredMainQuestId;
		public int requiredMountTier;
		public int rewardDuration;
		public int rewardPick2UnOwnDia;
		public int rewardPick3UnOwnDia;
		public int rewardPick4UnOwnDia;
		public int rewardPickAllUnOwnDia;
		public string sceneName;
		public int startDelayTime;
		public float startRadius;
		public float startXPosition;
		public float startYPosition;
		public float startZPosition;
	}

	public class WPDSkyDungeonAvailableReward
	{
		public int dungeonId;
		public int itemId;
		public int rewardNo;
	}

	/// <summary>
	/// The reward factors here are floats, while story dungeon clear grades use int rates.
	/// </summary>
	public class WPDSkyDungeonClearGrade
	{
		public int clearGradeId;
		public float expRewardFactor;
		public float goldRewardFactor;
		public int playTimeLimit;
	}

	/// <summary>
	/// Links obstacles to a dungeon, one row per pair.
	/// </summary>
	public class WPDSkyDungeonObstacle
	{
		public int dungeonId;
		public int obstacleId;
	}

	/// <summary>
	/// Float weights per heroId, statId and attrId together.
	/// </summary>
	public class WPDStatWeightingFactor
	{
		public int attrId;
		public int heroId;
		public int statId;
		public float value;
	}

	/// <summary>
	/// Story dungeon settings, without limit or reward-duration fields. Those are in WPDGameConfig
	/// as storyDungeonLimitTime and storyDungeonRewardDuration.
	/// </summary>
	public class WPDStoryDungeon
	{
		public int continentId;
		public int locationId;
		public string name;
		public string nameKey;
		public int requiredMainQuestId;
		public int rewardPick2UnOwnDia;
		public int rewardPick3UnOwnDia;
		public int rewardPick4UnOwnDia;
		public int rewardPickAllUnOwnDia;
		public string sceneName;
		public float startXPosition;
		public float startYPosition;
		public float startZPosition;
		public int storyDungeonId;
	}

	/// <summary>
	/// The extra entry cost here is an itemId per difficulty and turn, where actual training
	/// charges unOwnDia.
	/// </summary>
	public class WPDStoryDungeonAdditionalEnter
	{
		public int difficulty;
		public int itemId;
		public int turn;
	}

	/// <summary>
	/// Identified by storyDungeonId, difficulty and rewardNo together.
	/// </summary>
	public class WPDStoryDungeonAvailableReward
	{
		public int difficulty;
		public int itemId;
		public int rewardNo;
		public int storyDungeonId;
	}

	public class WPDStoryDungeonClearGrade
	{
		public int expRewardRate;
		public int goldRewardRate;
		public int playTimeLimit;
		public int storyDungeonClearGradeId;
	}

	/// <summary>
	/// Uses the recommandPower spelling. A difficulty row also fixes the monsterId.
	/// </summary>
	public class WPDStoryDungeonDifficulty
	{
		public int difficulty;
		public int exp;
		public int monsterId;
		public int ownGold;
		public int recommandPower;
		public int storyDungeonId;
	}

	public class WPDStoryDungeonObstacle
	{
		public int obstacleId;
		public int storyDungeonId;
	}

	/// <summary>
	/// Holds no start or end time. The dates are on WPDSuperCashbackEventEntry rows as strings.
	/// </summary>
	public class WPDSuperCashbackEvent
	{
		public string description;
		public string descriptionKey;
		public string name;
		public string nameKey;
	}

	public class WPDSuperCashbackEventEntry
	{
		public int entryId;
		public string eventDate;
	}

	/// <summary>
	/// cashbackRate is a float per ranking.
	/// </summary>
	public class WPDSuperCashbackEventRanking
	{
		public float cashbackRate;
		public int ranking;
	}

	public class WPDSuppressionQuestRoundReward
	{
		public int exp;
		public int ownDia;
		public int rewardId;
	}

	/// <summary>
	/// Messages carry an int applyType with their text and key.
	/// </summary>
	public class WPDSystemMessage
	{
		public int applyType;
		public string description;
		public string descriptionKey;
		public int messageId;
	}

	/// <summary>
	/// Besides the shared battlefield fields, it has battleDelayTime and winPoint.
	/// </summary>
	public class WPDTeamBattlefield
	{
		public int battleDelayTime;
		public int limitTime;
		public int locationId;
		public int maxMemberCount;
		public int maxMemberCountPerTeam;
		public int maxPlayCount;
		public int openTime;
		public int pointPerKill;
		public int recommendPower;
		public int requiredMainQuestId;
		public int requiredMountTier;
		public int resurrectionInvincibleTime;
		public int rewardDuration;
		public string sceneName;
		public int startDelayTime;
		public float startRadius;
		public float startXPosition;
		public float startYPosition;
		public float startZPosition;
		public int winPoint;
	}

	/// <summary>
	/// Team battlefield rewards also use a long itemId.
	/// </summary>
	public class WPDTeamBattlefieldAvailableReward
	{
		public long itemId;
		public int rewardNo;
	}

	/// <summary>
	/// Trade ship settings. Its steps, objects and obstacles are separate arrays in WPDGameDatas.
	/// </summary>
	public class WPDTradeShip
	{
		public int enterCount;
		public int exp2xUnOwnDia;
		public int exp3xUnOwnDia;
		public int limitTime;
		public int locationId;
		public int maxMemberCount;
		public int objectPoint;
		public bool pkEnabled;
		public int requiredMainQuestId;
		public int requiredMountTier;
		public int rewardDuration;
		public string sceneName;
		public int startDelayTime;
		public float startRadius;
		public float startXPosition;
		public float startYPosition;
		public float startZPosition;
		public int teleportConsumeFp;
	}

	public class WPDTradeShipAvailableReward
	{
		public int itemId;
		public int rewardNo;
		public int tradition;
	}

	public class WPDTradeShipDifficulty
	{
		public int exp;
		public int ownGold;
		public int recommendPower;
		public int tradition;
	}

	/// <summary>
	/// Each object belongs to a stepId and a tradition. hitMessageDisplayInterval is only a stored
	/// value, and nothing here acts on it.
	/// </summary>
	public class WPDTradeShipObject
	{
		public int hitMessageDisplayInterval;
		public bool hitMessageDisplayable;
		public int monsterId;
		public int objectId;
		public int stepId;
		public int tradition;
		public float xPosition;
		public float yPosition;
		public float zPosition;
	}

	public class WPDTradeShipObstacle
	{
		public int obstacleId;
		public float xPosition;
		public float yPosition;
		public float zPosition;
	}

	public class WPDTradeShipOpenSchedule
	{
		public int openTime;
		public int scheduleId;
	}

	/// <summary>
	/// A step ties one obstacleId to the requiredMonsterCount for that step.
	/// </summary>
	public class WPDTradeShipStep
	{
		public int obstacleId;
		public int requiredMonsterCount;
		public int stepId;
	}

	/// <summary>
	/// One row per tradition value, which other tables carry in their own tradition field. Every
	/// amount here is an int.
	/// </summary>
	public class WPDTradition
	{
		public int arenaRewardAchievePoint;
		public int arenaRewardExp;
		public int beadSocketCount;
		public int gouthanMineMineralExp;
		public int marbleStatLimit;
		public int maxFP;
		public int petEquipSlotCount;
		public int requiredGold;
		public int requiredMagicPowder;
		public int statPoint;
		public int statPointResetUnOwnDia;
		public int tradition;
		public int trainingRewardExp;
		public int trainingRewardExpInterval;
		public int trainingRewardStarEssense;
		public int trainingRewardStarEssenseInterval;
	}

	/// <summary>
	/// Buffs per heroId and tradition, with a float value.
	/// </summary>
	public class WPDTraditionBuff
	{
		public int attrId;
		public int heroId;
		public int tradition;
		public float value;
	}

	/// <summary>
	/// Each VIP level starts at requiredTotalPurchasedDia and switches features on or off with
	/// flags. Nothing keeps the thresholds increasing across levels.
	/// </summary>
	public class WPDVipLevel
	{
		public int additionalActivePoint;
		public int additionalEnchantSuccessRate;
		public int additionalExchangeDiaCount;
		public int additionalExchangeGoldCount;
		public int additionalExchangeOwnDiaCount;
		public int additionalExchangeOwnGoldCount;
		public int additionalTombEnterCount;
		public int additionalTradeShipEnterCount;
		public int additionalUseGoldCount;
		public bool dailyQuestCompleteEnabled;
		public int fieldOfHonorBuyLimitCount;
		public bool fieldOfHonorWaitingTimeRemoved;
		public bool remotePotionShopEnabled;
		public bool remoteWarehouseEnabled;
		public int requiredTotalPurchasedDia;
		public int resurrectionCount;
		public int rewardMagicPowder;
		public int rewardStarEssence;
		public bool teleportEnabled;
		public bool training2xExpEnabled;
		public bool training4xExpEnabled;
		public bool vipBossDungeonEnabled;
		public bool vipGoldDungeonEnabled;
		public int vipLevel;
	}

	/// <summary>
	/// Attributes per vipLevel.
	/// </summary>
	public class WPDVipLevelBuff
	{
		public int attrId;
		public float value;
		public int vipLevel;
	}

	/// <summary>
	/// Has the same item-or-pet layout as the first charge rewards, keyed by vipLevel and rewardNo.
	/// </summary>
	public class WPDVipLevelReward
	{
		public int count;
		public int itemId;
		public int petId;
		public int petInstanceId;
		public int rewardNo;
		public int type;
		public int vipLevel;
	}

	/// <summary>
	/// Has the same fields as WPDInventorySlotExtendRecipe, but applies to warehouse slots.
	/// </summary>
	public class WPDWarehouseSlotExtendRecipe
	{
		public int requiredTime;
		public int slotNo;
		public int unOwnDia;
	}
}
