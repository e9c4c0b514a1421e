/*
 * Defines the shapes of one account hero's full record: WPDAccountHeroInfo gathers a single
 * WPDAccountHero, the main quest records and many arrays of child rows, and every other class here
 * is one row type with public fields only. Rows refer to each other through shared key fields such
 * as accountHeroGearId, gearInstanceId, petInstanceId, rewardNo, entryId, productId, productNo and
 * masterId, so a reader joins arrays by those values rather than by position. The System import
 * serves only the DateTime fields of WPDProduct; every other time or date here is a string or a
 * number.
 */
using System;

namespace WebCommon
{
	/// <summary>
	/// One hero of the account in full, as AccountHeroInfoGSResponse reads it.
	/// </summary>
	public class WPDAccountHeroInfo : WPDPacket
	{
		/// <summary>
		/// Only accountHero, mainQuest and mainQuestComplete are single objects; every other member
		/// holds an array of rows of its type.
		/// </summary>
		public WPDAccountHero accountHero;
		public WPDAccountHeroAchieveEntry[] accountHeroAchieveEntries;
		/// <summary>
		/// accountHeroGears, equipedGears, warehouseSlotGears and pickProductWarehouseSlotGears all
		/// use WPDAccountHeroGear or a subclass of it, so gear stats read the same way wherever the
		/// gear sits.
		/// </summary>
		public WPDAccountHeroGear[] accountHeroGears;
		public WPDAccountHeroMenuActivation[] accountHeroMenuActivations;
		public WPDAccountHeroMonsterBook[] accountHeroMonsterBooks;
		public WPDAccountHeroSkill[] accountHeroSkills;
		public WPDAccountHeroVipLevelReward[] accountHeroVipLevelRewards;
		public WPDAccumulateLoginRewardItem[] accumulateLoginRewardItems;
		public WPDAccumulateLoginReward[] accumulateLoginRewards;
		public WPDAHAnkouTombDifficulty[] ankouTombDifficulties;
		public WPDBeadInventorySlot[] beadInventorySlots;
		public WPDBeadSocket[] beadSockets;
		public WPDAHBossAnnihilationDifficulty[] bossAnnihilationDifficulties;
		public WPDAHConstellationStepEntry[] constellationStepEntries;
		public WPDContinuationLoginRewardItem[] continuationLoginRewardItems;
		public WPDDailyAccessReward[] dailyAccessRewards;
		public WPDDailyActiveEntry[] dailyActiveEntries;
		public WPDDailyActiveRewardItem[] dailyActiveRewardItems;
		public WPDDailyActiveReward[] dailyActiveRewards;
		/// <summary>
		/// dailyExchangeProductTargets rows carry the productId of a dailyExchangeProducts row.
		/// </summary>
		public WPDDailyExchangeProductTarget[] dailyExchangeProductTargets;
		public WPDDailyExchangeProduct[] dailyExchangeProducts;
		public WPDEquipedGear[] equipedGears;
		/// <summary>
		/// equippedGearRunes, inventorySlotGearRunes and warehouseSlotGearRunes share one shape of
		/// accountHeroGearId, runeId and value, but are distinct types.
		/// </summary>
		public WPDEquippedGearRune[] equippedGearRunes;
		public WPDEquippedGearSocket[] equippedGearSockets;
		public WPDEquippedPet[] equippedPets;
		public WPDAHExpDungeonDifficulty[] expDungeonDifficulties;
		/// <summary>
		/// gearInstanceAttrs rows carry the gearInstanceId of a gearInstances row, and
		/// petInstanceAttrs rows pair with petInstances the same way by petInstanceId.
		/// </summary>
		public WPDGearInstanceAttr[] gearInstanceAttrs;
		public WPDGearInstance[] gearInstances;
		/// <summary>
		/// heroLevelRewardItems, like dailyActiveRewardItems, carries rewardNo, the field also
		/// present on its reward rows.
		/// </summary>
		public WPDHeroLevelRewardItem[] heroLevelRewardItems;
		public WPDHeroLevelReward[] heroLevelRewards;
		public WPDInventory[] inventories;
		public WPDInventorySlotGearRune[] inventorySlotGearRunes;
		/// <summary>
		/// limitedProducts rows carry the masterId of a limitedProductMasters row.
		/// </summary>
		public WPDLimitedProductMaster[] limitedProductMasters;
		public WPDLimitedProduct[] limitedProducts;
		public WPDMagicPowderExchangeProduct[] magicPowderExchangeProducts;
		public WPDMainQuest mainQuest;
		public WPDMainQuestComplete mainQuestComplete;
		/// <summary>
		/// mainQuestDialogues and mainQuestRewards rows carry a mainQuestId, the same field the
		/// single mainQuest has.
		/// </summary>
		public WPDMainQuestDialogue[] mainQuestDialogues;
		public WPDMainQuestReward[] mainQuestRewards;
		public WPDMonsterBookBuff[] monsterBookBuffs;
		public WPDPetInstanceAttr[] petInstanceAttrs;
		public WPDPetInstance[] petInstances;
		public WPDPetInventorySlot[] petInventorySlots;
		/// <summary>
		/// pickAvailableProductGears rows carry the productNo of a pickAvailableProducts row.
		/// </summary>
		public WPDPickAvailableProductGear[] pickAvailableProductGears;
		public WPDPickAvailableProduct[] pickAvailableProducts;
		public WPDPickPetAvailableProduct[] pickPetAvailableProducts;
		public WPDPickPetWarehouseSlot[] pickPetWarehouseSlots;
		public WPDPickPointExchangeProduct[] pickPointExchangeProducts;
		public WPDPickProductWarehouseSlotGear[] pickProductWarehouseSlotGears;
		public WPDPickProductWarehouseSlotItem[] pickProductWarehouseSlotItems;
		public WPDProduct[] products;
		public WPDSocket[] sockets;
		public WPDStoreCategory[] storeCategories;
		public WPDStore[] stores;
		public WPDAHStoryDungeonDifficulty[] storyDungeonDifficulties;
		/// <summary>
		/// taskMainChapterRewards, taskRewardItems and taskTraditionRewards rows carry the entryId
		/// of a taskEntries row.
		/// </summary>
		public WPDTaskEntry[] taskEntries;
		public WPDTaskMainChapterReward[] taskMainChapterRewards;
		public WPDTaskRewardItem[] taskRewardItems;
		public WPDTaskTraditionReward[] taskTraditionRewards;
		public WPDAHTradeShipDifficulty[] tradeShipDifficulties;
		public WPDWarehouseSlotGearRune[] warehouseSlotGearRunes;
		public WPDWarehouseSlotGearSocket[] warehouseSlotGearSockets;
		public WPDWarehouseSlotGear[] warehouseSlotGears;
		public WPDWarehouseSlotItem[] warehouseSlotItems;
	}

	/// <summary>
	/// WPDAHAnkouTombDifficulty and WPDAHTradeShipDifficulty have the same point and tradition
	/// fields; WPDAHBossAnnihilationDifficulty holds damage in place of point.
	/// </summary>
	public class WPDAHAnkouTombDifficulty
	{
		public int point;
		public int tradition;
	}

	public class WPDAHBossAnnihilationDifficulty
	{
		public int damage;
		public int tradition;
	}

	public class WPDAHConstellationStepEntry
	{
		public bool activated;
		public int constellationId;
		public int cycle;
		public int entryId;
		public int failPoint;
		public int step;
	}

	public class WPDAHExpDungeonDifficulty
	{
		/// <summary>
		/// bestPlayTime is a float here but an int in WPDAHStoryDungeonDifficulty, so code reading
		/// both must convert one of them.
		/// </summary>
		public float bestPlayTime;
		public int expDungeonId;
		public int tradition;
	}

	public class WPDAHStoryDungeonDifficulty
	{
		public int bestPlayTime;
		public int difficulty;
		public int storyDungeonClearGradeId;
		public int storyDungeonId;
	}

	public class WPDAHTradeShipDifficulty
	{
		public int point;
		public int tradition;
	}

	/// <summary>
	/// Mixes widths: exp, gold, ownGold, warehouseGold, warehouseOwnGold and the kill, clear and
	/// success counters are long, while dia, ownDia and most stats are int, so sums over them must
	/// use the wider type.
	/// </summary>
	public class WPDAccountHero
	{
		public int accountHeroId;
		public string accountId;
		public int accuracy;
		public int achieveId;
		public int achievePoint;
		public string achieveTitleKey;
		public string activatedAccountHeroPetId;
		public int agility;
		public float attackSpeed;
		public int beadPowder;
		public int beadSocketCount;
		public int bestFieldOfHonorSuccessiveVictories;
		public int block;
		public long bossMonsterKillCount;
		public long composeSuccessCount;
		public int critical;
		public int currentFieldOfHonorSuccessiveVictories;
		/// <summary>
		/// dia and ownDia, like gold and ownGold and warehouseGold and warehouseOwnGold, are kept
		/// as separate counters.
		/// </summary>
		public int dia;
		public long difficulty1DungeonClearCount;
		public long difficulty2DungeonClearCount;
		public long difficulty3DungeonClearCount;
		public int dodge;
		public bool dualRequestRefused;
		public long exp;
		public int faceId;
		public int fameId;
		public int famePoint;
		public string fameTitleKey;
		public int fieldOfHonorRanking;
		public bool fieldOfHonorRankingChangePushEnabled;
		/// <summary>
		/// fieldOfHonorRankingRewardTime is a float, unlike the other times of this class, such as
		/// freeItemPickTime and hpUpdateTime, which are strings.
		/// </summary>
		public float fieldOfHonorRankingRewardTime;
		public int fp;
		public string freeItemPickTime;
		public string freePetPickTime;
		public long gold;
		public int heart;
		public int heroId;
		public int hp;
		public int hpPotionAutoRate;
		public int hpRecovery;
		public string hpUpdateTime;
		public int intelligence;
		public int inventoryExtendLoginDuration;
		public int inventorySlotCount;
		/// <summary>
		/// The isLoot flags are independent booleans: one per gear grade from 1 to 5 and one each
		/// for etc, gold, jewel, monster essense and potion.
		/// </summary>
		public bool isLootEtc;
		public bool isLootGearGrade1;
		public bool isLootGearGrade2;
		public bool isLootGearGrade3;
		public bool isLootGearGrade4;
		public bool isLootGearGrade5;
		public bool isLootGold;
		public bool isLootJewel;
		public bool isLootMonsterEssense;
		public bool isLootPotion;
		public int lastCompletedMainChapterId;
		public int level;
		public int magicPowder;
		public int magicalDefense;
		public int magicalOffense;
		public int maxHp;
		public int maxMp;
		public long monsterKillCount;
		public float moveSpeed;
		public int mpRecovery;
		public string mpUpdateTime;
		public string name;
		public int openedContinentId;
		public int ownDia;
		public long ownGold;
		public bool partyInviteRefused;
		public int petEquipSlotCount;
		public int physicalDefense;
		public int physicalOffense;
		public int pickPoint;
		public int pkPoint;
		public bool pushEnabled;
		public bool receiveMailPushEnabled;
		public int receivedCheerCount;
		public int stamina;
		public int starEssense;
		/// <summary>
		/// Each of agility, intelligence, stamina and strength has a stat-prefixed twin; they are
		/// separate fields and neither is derived from the other here.
		/// </summary>
		public int statAgility;
		public bool statAutoDistribution;
		public int statIntelligence;
		public int statPoint;
		public int statStamina;
		public int statStrength;
		public int strength;
		/// <summary>
		/// totalPurchasedDia is an int like VIPLevel.RequiredTotalPurchasedDia, and vipLevel an int
		/// like VIPLevel.VipLevel.
		/// </summary>
		public int totalPurchasedDia;
		public bool tradeRequestRefused;
		public int tradition;
		public bool trainingTimePushEnabled;
		public long transcendSuccessCount;
		public int vipLevel;
		public int warehouseExtendLoginDuration;
		public long warehouseGold;
		public long warehouseOwnGold;
		public int warehouseSlotCount;
		public bool whisperRefused;
	}

	public class WPDAccountHeroAchieveEntry
	{
		public int achieveEntryId;
		public int achieveMasterId;
		public int achievePoint;
		public bool completed;
		public int count;
		public string description;
		public string descriptionKey;
		public int ownDia;
		public string title;
		public string titleKey;
		public int type;
		public int value;
	}

	/// <summary>
	/// Full gear row of base stats, bless_ bonuses, opt_ bonuses and enchant levels;
	/// WPDEquipedGear, WPDWarehouseSlotGear and WPDPickProductWarehouseSlotGear inherit every
	/// field.
	/// </summary>
	public class WPDAccountHeroGear
	{
		/// <summary>
		/// accountHeroGearId is a string, and rune and socket rows use the same string field to
		/// name this gear.
		/// </summary>
		public string accountHeroGearId;
		public int accuracy;
		public int agility;
		/// <summary>
		/// attackSpeed, moveSpeed and their opt_ versions are the only float fields of this class;
		/// every other stat is an int.
		/// </summary>
		public float attackSpeed;
		public int attrEnchantLevel;
		public int bless_agility;
		public int bless_critical;
		public int bless_intelligence;
		public int bless_stamina;
		public int bless_strength;
		public int block;
		public int critical;
		public int dodge;
		public int elemental;
		public int elementalLevel;
		public int enchantLevel;
		public bool equipRequirementIgnored;
		public int gearId;
		public int grade;
		public int hpAmp;
		public bool identified;
		public int intelligence;
		public int magicalDefense;
		public int magicalDefenseAmp;
		public int magicalOffense;
		public int magicalOffenseAmp;
		public int maxHp;
		public int maxMp;
		public float moveSpeed;
		public int opt_accuracy;
		public int opt_addDamage;
		public int opt_agility;
		public int opt_allStat;
		public float opt_attackSpeed;
		public int opt_block;
		public int opt_critical;
		public int opt_damageReduction;
		public int opt_damageReflex;
		public int opt_dodge;
		public int opt_hpAmp;
		public int opt_hpPerHit;
		public int opt_hpPerSecond;
		public int opt_intelligence;
		public int opt_magicalDefense;
		public int opt_magicalDefenseAmp;
		public int opt_magicalOffense;
		public int opt_magicalOffenseAmp;
		public int opt_maxHp;
		public int opt_maxMp;
		public float opt_moveSpeed;
		public int opt_mpAmp;
		public int opt_mpPerHit;
		public int opt_mpPerSecond;
		public int opt_physicalDefense;
		public int opt_physicalDefenseAmp;
		public int opt_physicalOffense;
		public int opt_physicalOffenseAmp;
		public int opt_stamina;
		public int opt_strength;
		public bool owned;
		public int physicalDefense;
		public int physicalDefenseAmp;
		public int physicalOffense;
		public int physicalOffenseAmp;
		public int skillDegree;
		public int slotNo;
		public int socketCount;
		public int stamina;
		public int strength;
	}

	/// <summary>
	/// Pairs an activationNo with its openTime, kept as a string; WPDTaskEntry also carries an
	/// activationNo.
	/// </summary>
	public class WPDAccountHeroMenuActivation
	{
		public int activationNo;
		public string openTime;
	}

	public class WPDAccountHeroMonsterBook
	{
		public int continentId;
		public int count;
		public int essenceCount;
		public int essenceItemId;
		public int monsterCharacterId;
		public string name;
		public string nameKey;
	}

	/// <summary>
	/// Besides the current level and skillDegree, each row carries the required gold, magic powder,
	/// hero level and skill degree, with maxHeroSkillLevel alongside.
	/// </summary>
	public class WPDAccountHeroSkill
	{
		public int heroSkillId;
		public int level;
		public int maxHeroSkillLevel;
		public int requiredGold;
		public int requiredHeroLevel;
		public int requiredMagicPowder;
		public int requiredSkillDegree;
		public int skillDegree;
		public int slotId;
	}

	public class WPDAccountHeroVipLevelReward
	{
		public int vipLevel;
	}

	/// <summary>
	/// loginCount and receivedLoginCount sit side by side; WPDAccumulateLoginRewardItem rows carry
	/// a loginCount too.
	/// </summary>
	public class WPDAccumulateLoginReward
	{
		public int loginCount;
		public int magicPowder;
		public int receivedLoginCount;
	}

	public class WPDAccumulateLoginRewardItem
	{
		public int gearGrade;
		public int gearId;
		public int heroId;
		public int itemCount;
		public int itemId;
		public int loginCount;
		public int rewardNo;
		public int type;
	}

	/// <summary>
	/// WPDBeadInventorySlot and WPDBeadSocket share every field except slotNo versus socketId, and
	/// both name the bead by the string accountHeroBeadId.
	/// </summary>
	public class WPDBeadInventorySlot
	{
		public string accountHeroBeadId;
		public int beadId;
		public int beadRankId;
		public int exp;
		public int level;
		public int slotNo;
	}

	public class WPDBeadSocket
	{
		public string accountHeroBeadId;
		public int beadId;
		public int beadRankId;
		public int exp;
		public int level;
		public int socketId;
	}

	/// <summary>
	/// date is a string; receivedRewardNo sits beside rewardNo here, as it does in
	/// WPDDailyAccessReward, WPDDailyActiveReward and WPDHeroLevelReward.
	/// </summary>
	public class WPDContinuationLoginRewardItem
	{
		public int count;
		public string date;
		public int itemId;
		public int loginCount;
		public int receivedRewardNo;
		public int rewardNo;
	}

	public class WPDDailyAccessReward
	{
		public int accessTime;
		public int count;
		public string date;
		public int itemId;
		public int receivedRewardNo;
		public int rewardNo;
	}

	public class WPDDailyActiveEntry
	{
		public int activePoint;
		public int currentObjectCount;
		public int entryId;
		public string name;
		public string nameKey;
		public int objectCount;
		public int objectType;
		public int objectValue;
	}

	public class WPDDailyActiveReward
	{
		public int activePoint;
		public string date;
		public int magicPowder;
		public int ownGold;
		public int receivedRewardNo;
		public int rewardNo;
		public int vipPoint;
	}

	public class WPDDailyActiveRewardItem
	{
		public int count;
		public int itemId;
		public int rewardNo;
	}

	public class WPDDailyExchangeProduct
	{
		public int categoryId;
		public int exchangedCount;
		public int limitCount;
		public int productId;
		public int sourceMoneyAmount;
		public int sourceMoneyType;
		public int storeId;
	}

	public class WPDDailyExchangeProductTarget
	{
		public int exp;
		public int heart;
		public int ownGold;
		public int productId;
		public int starEssense;
		public int tradition;
	}

	/// <summary>
	/// Inherits all of WPDAccountHeroGear, slotNo included, and adds slotId.
	/// </summary>
	public class WPDEquipedGear : WPDAccountHeroGear
	{
		public int slotId;
	}

	/// <summary>
	/// Rune rows name their gear by accountHeroGearId; value is a float while runeId is an int.
	/// </summary>
	public class WPDEquippedGearRune
	{
		public string accountHeroGearId;
		public int runeId;
		public float value;
	}

	/// <summary>
	/// Gives a socketNo and an itemId for the gear named by accountHeroGearId; WPDSocket and
	/// WPDWarehouseSlotGearSocket have the same three fields.
	/// </summary>
	public class WPDEquippedGearSocket
	{
		public string accountHeroGearId;
		public int itemId;
		public int socketNo;
	}

	/// <summary>
	/// Matches WPDPetInventorySlot field for field except slotId in place of slotNo;
	/// accountHeroPetId is a string while accountHeroId is an int.
	/// </summary>
	public class WPDEquippedPet
	{
		public int accountHeroId;
		public string accountHeroPetId;
		public int level;
		public int opt_accuracy;
		public int opt_addDamage;
		public int opt_damageReduction;
		public int opt_damageReflex;
		public int opt_dodge;
		public int opt_hpAmp;
		public int opt_hpPerHit;
		public int opt_magicalDefenseAmp;
		public int opt_magicalOffenseAmp;
		public int opt_maxHp;
		public int opt_physicalDefenseAmp;
		public int opt_physicalOffenseAmp;
		public bool owned;
		public int petId;
		public int slotId;
	}

	/// <summary>
	/// Keyed by gearInstanceId and rewardId; WPDGearInstanceAttr rows with the same gearInstanceId
	/// and rewardId add attributes to it.
	/// </summary>
	public class WPDGearInstance
	{
		public int elemental;
		public int elementalLevel;
		public int enchantLevel;
		public int gearInstanceId;
		public int grade;
		public bool owned;
		public int rewardId;
		public int socketCount;
	}

	public class WPDGearInstanceAttr
	{
		public int attrId;
		public int gearInstanceId;
		public int rewardId;
		public int type;
		public float value;
	}

	public class WPDHeroLevelReward
	{
		public int heroLevel;
		public int magicPowder;
		public int ownGold;
		public int receivedRewardNo;
		public int rewardNo;
	}

	public class WPDHeroLevelRewardItem
	{
		public int count;
		public int itemId;
		public int rewardNo;
	}

	/// <summary>
	/// cm_Count, cm_ItemId and cm_Owned are the same three fields as in WPDWarehouseSlotItem; here
	/// inventoryType and slotNo place the item, there slotType and slotNo do.
	/// </summary>
	public class WPDInventory
	{
		public int cm_Count;
		public int cm_ItemId;
		public bool cm_Owned;
		public int inventoryType;
		public int slotNo;
	}

	public class WPDInventorySlotGearRune
	{
		public string accountHeroGearId;
		public int runeId;
		public float value;
	}

	/// <summary>
	/// Prices here are int, while WPDProduct uses long for originalPrice and price; remainCount,
	/// limitCount and totalCount are stored independently.
	/// </summary>
	public class WPDLimitedProduct
	{
		public int count;
		public int discountRate;
		public bool isItemOwned;
		public int itemCount;
		public int itemId;
		public int limitCount;
		public int masterId;
		public int originalPrice;
		public int price;
		public int productId;
		public int remainCount;
		public int sortNo;
		public int storeId;
		public int totalCount;
	}

	/// <summary>
	/// startTime and endTime are strings here, unlike WPDProduct's DateTime fields, so they must be
	/// parsed before they can be compared.
	/// </summary>
	public class WPDLimitedProductMaster
	{
		public string bannerImage;
		public string endTime;
		public int masterId;
		public string name;
		public int paymentMoneyType;
		public string startTime;
		public int storeId;
	}

	/// <summary>
	/// WPDMagicPowderExchangeProduct and WPDPickPointExchangeProduct share every field except price
	/// versus pickPoint.
	/// </summary>
	public class WPDMagicPowderExchangeProduct
	{
		public int categoryId;
		public int division;
		public int exchangedCount;
		public int gearId;
		public int itemCount;
		public int itemId;
		public int limitCount;
		public int price;
		public int productId;
		public int sortNo;
		public int storeId;
		public int type;
	}

	/// <summary>
	/// One main quest row: target position and radius, the monster or item goal with its progress
	/// counts, reward amounts with exp as a long, and nextMainQuestId.
	/// </summary>
	public class WPDMainQuest
	{
		public int chapterId;
		public string completeDialogue;
		public string completeDialogueKey;
		public string completeGuide;
		public string completeGuideKey;
		public int completeNpcId;
		public bool completed;
		public long exp;
		public int gold;
		public int holdItemCount;
		public int itemCount;
		public int itemId;
		public int mainQuestId;
		public int monsterCount;
		public int monsterId;
		public int monsterKilledCount;
		public int moveType;
		public string name;
		public string nameKey;
		public int nextMainQuestId;
		public int npcId;
		public bool objectiveCompleted;
		public float radius;
		public int requiredHeroLevel;
		public int targetContinentId;
		public string targetGuide;
		public string targetGuideKey;
		public float targetXPosition;
		public float targetYPosition;
		public float targetZPosition;
		public int type;
	}

	public class WPDMainQuestComplete
	{
		public int chapterId;
		public int mainQuestCompletedCount;
	}

	public class WPDMainQuestDialogue
	{
		public string dialogue;
		public int dialogueId;
		public string dialogueKey;
		public int mainQuestId;
		public int npcId;
	}

	public class WPDMainQuestReward
	{
		public int count;
		public int gearId;
		public int gearInstanceId;
		public int itemId;
		public int itemType;
		public int mainQuestId;
		public int petId;
		public int petInstanceId;
		public int rewardId;
	}

	/// <summary>
	/// Keyed by continentId and monsterCharacterId, the same pair WPDAccountHeroMonsterBook
	/// carries, with an attrId and a float value.
	/// </summary>
	public class WPDMonsterBookBuff
	{
		public int attrId;
		public int continentId;
		public int monsterCharacterId;
		public float value;
	}

	/// <summary>
	/// A pet instance carries only level; WPDPetInstanceAttr rows with the same petInstanceId add
	/// its attributes.
	/// </summary>
	public class WPDPetInstance
	{
		public int level;
		public int petInstanceId;
	}

	public class WPDPetInstanceAttr
	{
		public int attrId;
		public int petInstanceId;
		public float value;
	}

	public class WPDPetInventorySlot
	{
		public int accountHeroId;
		public string accountHeroPetId;
		public int level;
		public int opt_accuracy;
		public int opt_addDamage;
		public int opt_damageReduction;
		public int opt_damageReflex;
		public int opt_dodge;
		public int opt_hpAmp;
		public int opt_hpPerHit;
		public int opt_magicalDefenseAmp;
		public int opt_magicalOffenseAmp;
		public int opt_maxHp;
		public int opt_physicalDefenseAmp;
		public int opt_physicalOffenseAmp;
		public bool owned;
		public int petId;
		public int slotNo;
	}

	/// <summary>
	/// Identified by storeId, categoryId and productNo; WPDPickAvailableProductGear rows with the
	/// same productNo give the gear's stats.
	/// </summary>
	public class WPDPickAvailableProduct
	{
		public int categoryId;
		public int gearGrade;
		public int gearId;
		public int itemId;
		public int productNo;
		public int sortNo;
		public int storeId;
		public int type;
	}

	/// <summary>
	/// Has the fields of WPDAccountHeroGear without accountHeroGearId, skillDegree and slotNo, plus
	/// productNo; it does not inherit from it, so a change to one class does not reach the other.
	/// </summary>
	public class WPDPickAvailableProductGear
	{
		public int accuracy;
		public int agility;
		public float attackSpeed;
		public int attrEnchantLevel;
		public int bless_agility;
		public int bless_critical;
		public int bless_intelligence;
		public int bless_stamina;
		public int bless_strength;
		public int block;
		public int critical;
		public int dodge;
		public int elemental;
		public int elementalLevel;
		public int enchantLevel;
		public bool equipRequirementIgnored;
		public int gearId;
		public int grade;
		public int hpAmp;
		public bool identified;
		public int intelligence;
		public int magicalDefense;
		public int magicalDefenseAmp;
		public int magicalOffense;
		public int magicalOffenseAmp;
		public int maxHp;
		public int maxMp;
		public float moveSpeed;
		public int opt_accuracy;
		public int opt_addDamage;
		public int opt_agility;
		public int opt_allStat;
		public float opt_attackSpeed;
		public int opt_block;
		public int opt_critical;
		public int opt_damageReduction;
		public int opt_damageReflex;
		public int opt_dodge;
		public int opt_hpAmp;
		public int opt_hpPerHit;
		public int opt_hpPerSecond;
		public int opt_intelligence;
		public int opt_magicalDefense;
		public int opt_magicalDefenseAmp;
		public int opt_magicalOffense;
		public int opt_magicalOffenseAmp;
		public int opt_maxHp;
		public int opt_maxMp;
		public float opt_moveSpeed;
		public int opt_mpAmp;
		public int opt_mpPerHit;
		public int opt_mpPerSecond;
		public int opt_physicalDefense;
		public int opt_physicalDefenseAmp;
		public int opt_physicalOffense;
		public int opt_physicalOffenseAmp;
		public int opt_stamina;
		public int opt_strength;
		public bool owned;
		public int physicalDefense;
		public int physicalDefenseAmp;
		public int physicalOffense;
		public int physicalOffenseAmp;
		public int productNo;
		public int socketCount;
		public int stamina;
		public int strength;
	}

	public class WPDPickPetAvailableProduct
	{
		public int categoryId;
		public int petId;
		public int petInstanceId;
		public int productNo;
		public int sortNo;
		public int storeId;
	}

	/// <summary>
	/// Adds nothing to WPDPetInventorySlot; it is its own type for the pickPetWarehouseSlots array.
	/// </summary>
	public class WPDPickPetWarehouseSlot : WPDPetInventorySlot
	{
	}

	public class WPDPickPointExchangeProduct
	{
		public int categoryId;
		public int division;
		public int exchangedCount;
		public int gearId;
		public int itemCount;
		public int itemId;
		public int limitCount;
		public int pickPoint;
		public int productId;
		public int sortNo;
		public int storeId;
		public int type;
	}

	/// <summary>
	/// Adds nothing to WPDAccountHeroGear.
	/// </summary>
	public class WPDPickProductWarehouseSlotGear : WPDAccountHeroGear
	{
	}

	public class WPDPickProductWarehouseSlotItem : WPDWarehouseSlotItem
	{
	}

	/// <summary>
	/// Its fields match the Product constructor's parameters in type, long prices and DateTime
	/// times included, so a row can be passed across without conversion.
	/// </summary>
	public class WPDProduct
	{
		public int categoryId;
		public int discountRate;
		public DateTime endTime;
		public bool isItemOwned;
		public int itemId;
		public long originalPrice;
		public long price;
		public int productId;
		public int sortNo;
		public DateTime startTime;
		public int storeId;
		public int tagType;
	}

	public class WPDSocket
	{
		public string accountHeroGearId;
		public int itemId;
		public int socketNo;
	}

	/// <summary>
	/// name and nameKey sit side by side, unlike Portal and PvpMode, which take the name from the
	/// key through Config.instance.Dic.
	/// </summary>
	public class WPDStore
	{
		public string name;
		public string nameKey;
		public int storeId;
	}

	/// <summary>
	/// Each category carries its storeId, matching a WPDStore row; products carry both storeId and
	/// categoryId.
	/// </summary>
	public class WPDStoreCategory
	{
		public int categoryId;
		public string contentKey;
		public string descriptionKey;
		public string name;
		public string nameKey;
		public int paymentMoneyType;
		public int sortNo;
		public int storeId;
	}

	/// <summary>
	/// receivedEntryId sits beside entryId the way receivedRewardNo sits beside rewardNo elsewhere;
	/// rewardDiv1 to rewardDiv3 and lastTaskRewardType are plain ints.
	/// </summary>
	public class WPDTaskEntry
	{
		public int activationNo;
		public string date;
		public int entryId;
		public bool isLastTask;
		public int lastTaskRewardType;
		public string name;
		public string nameKey;
		public int receivedEntryId;
		public int rewardDiv1;
		public int rewardDiv2;
		public int rewardDiv3;
	}

	public class WPDTaskMainChapterReward
	{
		public int entryId;
		public int exp;
		public int mainChapterId;
		public int ownDia;
		public int ownGold;
		public int totalGoldPerCount;
		public int unOwnDiaPerCount;
	}

	public class WPDTaskRewardItem
	{
		public int count;
		public int entryId;
		public int itemId;
	}

	/// <summary>
	/// Gives every currency and point amount for one entryId, with totalGoldPerCount and
	/// unOwnDiaPerCount beside them.
	/// </summary>
	public class WPDTaskTraditionReward
	{
		public int achievePoint;
		public int beadPowder;
		public int entryId;
		public int exp;
		public int famePoint;
		public int magicPowder;
		public int ownDia;
		public int ownGold;
		public int starEssence;
		public int totalGoldPerCount;
		public int tradition;
		public int unOwnDiaPerCount;
	}

	public class WPDWarehouseSlotGear : WPDAccountHeroGear
	{
	}

	public class WPDWarehouseSlotGearRune
	{
		public string accountHeroGearId;
		public int runeId;
		public float value;
	}

	public class WPDWarehouseSlotGearSocket
	{
		public string accountHeroGearId;
		public int itemId;
		public int socketNo;
	}

	/// <summary>
	/// Base of WPDPickProductWarehouseSlotItem, which adds nothing to it.
	/// </summary>
	public class WPDWarehouseSlotItem
	{
		public int cm_Count;
		public int cm_ItemId;
		public bool cm_Owned;
		public int slotNo;
		public int slotType;
	}
}
