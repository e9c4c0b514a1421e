/*
 * Holds the session's game tables as public list properties on the partial Config class, reached
 * through Config.instance. It also holds one object for each dungeon or event and the lookups that
 * read them. Every list starts empty, so a lookup before loading finds nothing instead of meeting
 * a null list, and loading code fills or replaces the lists through their public setters. The
 * dungeon and event objects have no initializer and stay null until assigned. Lookups scan the
 * lists with List.Find or foreach on every call. Item-type use counts and dungeon play counts live
 * as mutable state on these objects, changed by AddItemTypeUseCount and ResetDungeonCounts.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The game data held for the whole session: the tables that IntroController's ParseGameData
/// fills at login, the hero-specific tables that AccountHeroInfoGSResponse fills, and the
/// dungeon and event settings.
/// </summary>
public partial class Config
{
	#region Tables

	/// <summary>
	/// Read by Character.IsBlocked, which scans every entry on each call.
	/// </summary>
	public List<AccountHeroBlock>                  AccountHeroBlockList { get; set; } = new List<AccountHeroBlock>();
	public List<AccumulateChargeEntry>             AccumulateChargeEntryList { get; set; } = new List<AccumulateChargeEntry>();
	public List<AccumulateConsumeEntry>            AccumulateConsumeEntryList { get; set; } = new List<AccumulateConsumeEntry>();
	public List<AccumulateLoginReward>             AccumulateLoginRewardList { get; set; } = new List<AccumulateLoginReward>();
	public List<Achieve>                           AchieveList { get; set; } = new List<Achieve>();
	public List<AchieveMaster>                     AchieveMasterList { get; set; } = new List<AchieveMaster>();
	/// <summary>
	/// Searched by GetAttrName.
	/// </summary>
	public List<Attr>                              AttrList { get; set; } = new List<Attr>();
	public List<BeadLevel>                         BeadLevelList { get; set; } = new List<BeadLevel>();
	public List<BeadMakeStep>                      BeadMakeStepList { get; set; } = new List<BeadMakeStep>();
	public List<BeadSocketExtendRecipe>            BeadSocketExtendRecipeList { get; set; } = new List<BeadSocketExtendRecipe>();
	/// <summary>
	/// Read by GetChaoticStep; entries need not be sorted.
	/// </summary>
	public List<ChaoticStep>                       ChaoticStepList { get; set; } = new List<ChaoticStep>();
	public List<Chapter>                           ChapterList { get; set; } = new List<Chapter>();
	/// <summary>
	/// Read by Character.ExperiencePercentage, keyed by hero class, level and tradition.
	/// </summary>
	public List<CharacterLevel>                    CharacterLevelList { get; set; } = new List<CharacterLevel>();
	/// <summary>
	/// Holds Character objects, the same type as the selected hero.
	/// </summary>
	public List<Character>                         CharacterList { get; set; } = new List<Character>();
	/// <summary>
	/// Chat and name ban words are separate lists of the same BanWord type.
	/// </summary>
	public List<BanWord>                           ChatBanWordList { get; set; } = new List<BanWord>();
	public List<Constellation>                     ConstellationList { get; set; } = new List<Constellation>();
	public List<Continent>                         ContinentList { get; set; } = new List<Continent>();
	public List<ContinuationChargeEntry>           ContinuationChargeEntryList { get; set; } = new List<ContinuationChargeEntry>();
	public List<ContinuationLoginRewardItem>       ContinuationLoginRewardItemList { get; set; } = new List<ContinuationLoginRewardItem>();
	public List<Costume>                           CostumeList { get; set; } = new List<Costume>();
	public List<CostumeType>                       CostumeTypeList { get; set; } = new List<CostumeType>();
	public List<DailyAccessReward>                 DailyAccessRewardList { get; set; } = new List<DailyAccessReward>();
	public List<DailyActiveEntry>                  DailyActiveEntryList { get; set; } = new List<DailyActiveEntry>();
	public List<DailyActiveReward>                 DailyActiveRewardList { get; set; } = new List<DailyActiveReward>();
	public List<DailyChargeEntry>                  DailyChargeEntryList { get; set; } = new List<DailyChargeEntry>();
	public List<DailyExchangeProduct>              DailyExchangeProductList { get; set; } = new List<DailyExchangeProduct>();
	public List<DailyQuestRewardItem>              DailyQuestRewardItemList { get; set; } = new List<DailyQuestRewardItem>();
	public List<DailyQuestReward>                  DailyQuestRewardList { get; set; } = new List<DailyQuestReward>();
	public List<DailyQuestRoundRewardItem>         DailyQuestRoundRewardItemList { get; set; } = new List<DailyQuestRoundRewardItem>();
	public List<DailyQuestRoundReward>             DailyQuestRoundRewardList { get; set; } = new List<DailyQuestRoundReward>();
	public List<DeadTipHighLevelEntry>             DeadTipHighLevelEntryList { get; set; } = new List<DeadTipHighLevelEntry>();
	public List<DeadTipLowLevelEntry>              DeadTipLowLevelEntryList { get; set; } = new List<DeadTipLowLevelEntry>();
	public List<DefaultCharacter>                  DefaultCharacterList { get; set; } = new List<DefaultCharacter>();
	public List<Elemental>                         ElementalList { get; set; } = new List<Elemental>();
	public List<EquippedGearEnchantSet>            EquippedGearEnchantSetList { get; set; } = new List<EquippedGearEnchantSet>();
	public List<EquippedGearGradeSet>              EquippedGearGradeSetList { get; set; } = new List<EquippedGearGradeSet>();
	public List<Event>                             EventList { get; set; } = new List<Event>();
	public List<ExpDungeonClearGrade>              ExpDungeonClearGradeList { get; set; } = new List<ExpDungeonClearGrade>();
	public List<ExpDungeon>                        ExpDungeonList { get; set; } = new List<ExpDungeon>();
	public List<Fame>                              FameList { get; set; } = new List<Fame>();
	public List<FullMoonBuff>                      FullMoonBuffList { get; set; } = new List<FullMoonBuff>();
	public List<GameTip>                           GameTipList { get; set; } = new List<GameTip>();
	public List<GearAttrEnchantLevelInheritRecipe> GearAttrEnchantLevelInheritRecipeList { get; set; } = new List<GearAttrEnchantLevelInheritRecipe>();
	public List<GearAttrEnchantRecipe>             GearAttrEnchantRecipeList { get; set; } = new List<GearAttrEnchantRecipe>();
	public List<GearAttr>                          GearAttrList { get; set; } = new List<GearAttr>();
	public List<GearComposeRecipe>                 GearComposeRecipeList { get; set; } = new List<GearComposeRecipe>();
	public List<GearDisassembleResult>             GearDisassembleResultList { get; set; } = new List<GearDisassembleResult>();
	public List<GearElementalChangeRecipe>         GearElementalChangeRecipeList { get; set; } = new List<GearElementalChangeRecipe>();
	public List<GearElementalEnchantRecipe>        GearElementalEnchantRecipeList { get; set; } = new List<GearElementalEnchantRecipe>();
	public List<GearElementalLevelInheritRecipe>   GearElementalLevelInheritRecipeList { get; set; } = new List<GearElementalLevelInheritRecipe>();
	public List<GearElementalLevel>                GearElementalLevelList { get; set; } = new List<GearElementalLevel>();
	public List<GearEnchantLevelAttr>              GearEnchantLevelAttrList { get; set; } = new List<GearEnchantLevelAttr>();
	public List<GearEnchantLevelInheritRecipe>     GearEnchantLevelInheritRecipeList { get; set; } = new List<GearEnchantLevelInheritRecipe>();
	public List<GearEnchantRecipe>                 GearEnchantRecipeList { get; set; } = new List<GearEnchantRecipe>();
	public List<Gear>                              GearList { get; set; } = new List<Gear>();
	public List<GearRuneEnchantRecipe>             GearRuneEnchantRecipeList { get; set; } = new List<GearRuneEnchantRecipe>();
	public List<GearRuneEnchantSetting>            GearRuneEnchantSettingList { get; set; } = new List<GearRuneEnchantSetting>();
	public List<GearRune>                          GearRuneList { get; set; } = new List<GearRune>();
	public List<GearTier>                          GearTierList { get; set; } = new List<GearTier>();
	public List<GearTranscendRecipe>               GearTranscendRecipeList { get; set; } = new List<GearTranscendRecipe>();
	public List<GearType>                          GearTypeList { get; set; } = new List<GearType>();
	public List<GearTypeRune>                      GearTypeRuneList { get; set; } = new List<GearTypeRune>();
	public List<GoldDungeon>                       GoldDungeonList { get; set; } = new List<GoldDungeon>();
	/// <summary>
	/// Searched by GetGradeName.
	/// </summary>
	public List<Grade>                             GradeList { get; set; } = new List<Grade>();
	public List<GrowthEntry>                       GrowthEntryList { get; set; } = new List<GrowthEntry>();
	public List<GuildBuff>                         GuildBuffList { get; set; } = new List<GuildBuff>();
	public List<GuildDonationEntry>                GuildDonationEntryList { get; set; } = new List<GuildDonationEntry>();
	public List<GuildDungeon>                      GuildDungeonList { get; set; } = new List<GuildDungeon>();
	public List<GuildMemberGrade>                  GuildMemberGradeList { get; set; } = new List<GuildMemberGrade>();
	public List<GuildProduct>                      GuildProductList { get; set; } = new List<GuildProduct>();
	public List<HelpEntry>                         HelpEntryList { get; set; } = new List<HelpEntry>();
	public List<HeroLevelDeadTipHighLevelEntry>    HeroLevelDeadTipHighLevelEntryList { get; set; } = new List<HeroLevelDeadTipHighLevelEntry>();
	public List<HeroLevelGrowthEntry>              HeroLevelGrowthEntryList { get; set; } = new List<HeroLevelGrowthEntry>();
	public List<HeroLevelReward>                   HeroLevelRewardList { get; set; } = new List<HeroLevelReward>();
	public List<HeroSetGear>                       HeroSetGearList { get; set; } = new List<HeroSetGear>();
	public List<HeroSkill>                         HeroSkillList { get; set; } = new List<HeroSkill>();
	public List<InAppProduct>                      InAppProductList { get; set; } = new List<InAppProduct>();
	public List<InventorySlotExtendRecipe>         InventorySlotExtendRecipeList { get; set; } = new List<InventorySlotExtendRecipe>();
	public List<Item>                              ItemList { get; set; } = new List<Item>();
	/// <summary>
	/// Rows carry per-day use state in CurDate and UseCount, which AddItemTypeUseCount changes in
	/// place.
	/// </summary>
	public List<ItemType>                          ItemTypeList { get; set; } = new List<ItemType>();
	public List<LinkPlace>                         LinkPlaceList { get; set; } = new List<LinkPlace>();
	public List<Location>                          LocationList { get; set; } = new List<Location>();
	public List<MagicPowderExchangeProduct>        MagicPowderExchangeProductList { get; set; } = new List<MagicPowderExchangeProduct>();
	public List<MainQuestAdjustToken>              MainQuestAdjustTokenList { get; set; } = new List<MainQuestAdjustToken>();
	public List<MarketCategory>                    MarketCategoryList { get; set; } = new List<MarketCategory>();
	public List<MenuActivation>                    MenuActivationList { get; set; } = new List<MenuActivation>();
	public List<MoneyBuff>                         MoneyBuffList { get; set; } = new List<MoneyBuff>();
	public List<Monster>                           MonsterList { get; set; } = new List<Monster>();
	/// <summary>
	/// Read by Character.MountTier on every access.
	/// </summary>
	public List<MountTier>                         MountTierList { get; set; } = new List<MountTier>();
	public List<BanWord>                           NameBanWordList { get; set; } = new List<BanWord>();
	public List<PackageProduct>                    PackageProductList { get; set; } = new List<PackageProduct>();
	public List<Pattern>                           PatternList { get; set; } = new List<Pattern>();
	public List<PetEquippedSlotExtendRecipe>       PetEquippedSlotExtendRecipeList { get; set; } = new List<PetEquippedSlotExtendRecipe>();
	public List<PetInstance>                       PetInstanceList { get; set; } = new List<PetInstance>();
	public List<Pet>                               PetList { get; set; } = new List<Pet>();
	public List<PetPhase>                          PetPhaseList { get; set; } = new List<PetPhase>();
	public List<PickAvailableCostume>              PickAvailableCostumeList { get; set; } = new List<PickAvailableCostume>();
	public List<PickAvailableProduct>              PickAvailableProductList { get; set; } = new List<PickAvailableProduct>();
	public List<PickPetAvailableProduct>           PickPetAvailableProductList { get; set; } = new List<PickPetAvailableProduct>();
	public List<PickPointExchangeProduct>          PickPointExchangeProductList { get; set; } = new List<PickPointExchangeProduct>();
	public List<PurchaseProductBuyCount>           PurchaseProductBuyCountList { get; set; } = new List<PurchaseProductBuyCount>();
	public List<PurchaseProduct>                   PurchaseProductList { get; set; } = new List<PurchaseProduct>();
	public List<PvpMode>                           PvpModeList { get; set; } = new List<PvpMode>();
	public List<Recipe>                            RecipeList { get; set; } = new List<Recipe>();
	public List<SkyDungeonClearGrade>              SkyDungeonClearGradeList { get; set; } = new List<SkyDungeonClearGrade>();
	public List<SkyDungeon>                        SkyDungeonList { get; set; } = new List<SkyDungeon>();
	public List<StatWeightingFactor>               StatWeightingFactorList { get; set; } = new List<StatWeightingFactor>();
	public List<Store>                             StoreList { get; set; } = new List<Store>();
	public List<StoryDungeonAdditionalEnter>       StoryDungeonAdditionalEnterList { get; set; } = new List<StoryDungeonAdditionalEnter>();
	public List<StoryDungeonClearGrade>            StoryDungeonClearGradeList { get; set; } = new List<StoryDungeonClearGrade>();
	public List<SuppressionQuestRoundReward>       SuppressionQuestRoundRewardList { get; set; } = new List<SuppressionQuestRoundReward>();
	public List<SystemMessage>                     SystemMessageList { get; set; } = new List<SystemMessage>();
	public List<TaskEntry>                         TaskEntryList { get; set; } = new List<TaskEntry>();
	public List<TrackingLocation>                  TrackingLocationList { get; set; } = new List<TrackingLocation>();
	/// <summary>
	/// Character.MaxFp reads MaxFP from the row that matches the hero's tradition, so that row must
	/// be present.
	/// </summary>
	public List<Tradition>                         TraditionList { get; set; } = new List<Tradition>();
	/// <summary>
	/// Read by Character's VIP lookups; IsVIPMaxLevel treats an empty list as the top level.
	/// </summary>
	public List<VIPLevel>                          VIPLevelList { get; set; } = new List<VIPLevel>();
	public List<WarehouseSlotExtendRecipe>         WarehouseSlotExtendRecipeList { get; set; } = new List<WarehouseSlotExtendRecipe>();

	#endregion

	#region Dungeons and events

	/// <summary>
	/// Dungeon and event settings start null and stay so until assigned.
	/// </summary>
	public AbyssTower           AbyssTower { get; set; }
	public ActualTraining       ActualTraining { get; set; }
	public AnkouTomb            AnkouTomb { get; set; }
	public Arena                Arena { get; set; }
	public BossAnnihilation     BossAnnihilation { get; set; }
	public BossSlayerEvent      BossSlayerEvent { get; set; }
	public ChargeMasterEvent    ChargeMasterEvent { get; set; }
	public ConsumeMasterEvent   ConsumeMasterEvent { get; set; }
	public CursedDock           CursedDock { get; set; }
	public Day30DiaRewardEvent  Day30DiaRewardEvent { get; set; }
	public Day30RewardEvent     Day30RewardEvent { get; set; }
	public DungeonKingEvent     DungeonKingEvent { get; set; }
	public FallenCity           FallenCity { get; set; }
	public FirstChargeEvent     FirstChargeEvent { get; set; }
	/// <summary>
	/// Field of honor settings, exposed under the name FOH.
	/// </summary>
	public FieldOfHonor         FOH { get; set; }
	/// <summary>
	/// Supplies the current server time to GetItemTypeRemainCount and Character.IsBlocked.
	/// </summary>
	public GameConfig           GameConfig { get; set; }
	public GouthanMine          GouthanMine { get; set; }
	public GuildBattlefield     GuildBattlefield { get; set; }
	public JobBattlefield       JobBattlefield { get; set; }
	public LevelUpMasterEvent   LevelUpMasterEvent { get; set; }
	public LevelUpPackageEvent  LevelUpPackageEvent { get; set; }
	public LevelUpPackageEvent2 LevelUpPackageEvent2 { get; set; }
	public LevelUpPackageEvent3 LevelUpPackageEvent3 { get; set; }
	public LuckyBagEvent        LuckyBagEvent { get; set; }
	public MarbleRecipe         MarbleRecipe { get; set; }
	public SecretChamber        SecretChamber { get; set; }
	public SuperCashbackEvent   SuperCashbackEvent { get; set; }
	public TeamBattlefield      TeamBattlefield { get; set; }
	public TradeShip            TradeShip { get; set; }

	#endregion

	#region Lookups

	public string GetAttrName(int nAttrId)
	{
		// The id must exist in AttrList; otherwise Find returns null and reading Name throws.
		return AttrList.Find(a => a.AttrId == nAttrId).Name;
	}

	/// <summary>
	/// An attribute value as shown: the amplifying attributes are kept in ten-thousandths and
	/// shown as percent (1500 gives "15%"), the others as they are.
	/// </summary>
	public string FormatAttributeValue(int nAttrId, float fValue)
	{
		// Ids that match none of the cases fall through to the default branch.
		switch ((Attribute)nAttrId)
		{
			case Attribute.PhysicalOffenseAmp:
			case Attribute.MagicalOffenseAmp:
			case Attribute.HpAmp:
			case Attribute.MpAmp:
			case Attribute.PhysicalDefenseAmp:
			case Attribute.MagicalDefenseAmp:
				// Divides by 100 to turn ten-thousandths into percent. The "0.##" format keeps at
				// most two decimals and drops trailing zeros, so 1234 gives "12.34%" and 1500
				// gives "15%". The decimal separator follows the current culture.
				return (fValue / 100f).ToString("0.##") + "%";
			default:
				// Other attributes print as they are; for example, 2.5 gives "2.5".
				return fValue.ToString("0.##");
		}
	}

	public string GetGradeName(int nGrade)
	{
		// Same precondition as GetAttrName: an unknown grade throws when Name is read.
		return GradeList.Find(a => a.GradeId == nGrade).Name;
	}

	/// <summary>
	/// The highest chaotic step whose required pk point the hero has reached.
	/// </summary>
	public ChaoticStep GetChaoticStep(int nPkPoint)
	{
		ChaoticStep result = null;
		// One pass over the unsorted list. For example, steps at 0, 100 and 500 with pk point 250
		// pick the 100 step, and with no step at or below the point the result is null. The strict
		// comparison keeps the first of two steps with equal requirements.
		foreach (ChaoticStep step in ChaoticStepList)
		{
			if (step.RequiredPkPoint <= nPkPoint && (result == null || step.RequiredPkPoint > result.RequiredPkPoint))
				result = step;
		}

		return result;
	}

	/// <summary>
	/// Counts uses of an item type with a daily limit on the given server date and returns the
	/// uses of that day so far; a new date starts the count again.
	/// </summary>
	public int AddItemTypeUseCount(DateTime date, int nItemTypeId, int nCount)
	{
		// The item type must be present. The row found is shared table state and is changed in
		// place.
		ItemType itemType = ItemTypeList.Find(a => a.ItemTypeId == nItemTypeId);
		// Compares only the date part, so any time on the same server day continues the count. For
		// example, with 3 uses stored for the day before, adding 1 resets the count to 0 and
		// returns 1; on the same day it returns 4.
		if (itemType.CurDate != date.Date)
		{
			itemType.CurDate = date.Date;
			itemType.UseCount = 0;
		}

		// The count is not capped against DailyUseMaxCount here; GetItemTypeRemainCount clamps
		// when reading.
		itemType.UseCount += nCount;
		return itemType.UseCount;
	}

	/// <summary>
	/// How many more times the item type may be used today.
	/// </summary>
	public int GetItemTypeRemainCount(int nItemTypeId)
	{
		ItemType itemType = ItemTypeList.Find(a => a.ItemTypeId == nItemTypeId);
		// A count stored for an earlier date reads as 0 but is not reset; only AddItemTypeUseCount
		// rewrites CurDate.
		int nUseCount = itemType.CurDate == GameConfig.GetCurrentServerTime().Date ? itemType.UseCount : 0;
		// Clamped at 0. For example, a limit of 5 with 3 uses gives 2, and 7 uses gives 0.
		return Math.Max(0, itemType.DailyUseMaxCount - nUseCount);
	}

	/// <summary>
	/// Starts a new day for the daily dungeon play counts.
	/// </summary>
	public void ResetDungeonCounts()
	{
		// Story dungeon counts live per continent and exp and gold counts per dungeon row, so each
		// list is walked.
		ContinentList.ForEach(a => a.ResetStoryDungeonCount());
		ExpDungeonList.ForEach(a => a.SetExpDungeonCount(0));
		GoldDungeonList.ForEach(a => a.SetGoldDungeonPlayCount(0));
		// CursedDock through FOH are used without a null check, so they must be set before this
		// runs; only the two battlefields below may be null.
		CursedDock.SetCursedDockPlayCount(0);
		AnkouTomb.SetAnkouTombPlayCount(0);
		TradeShip.SetTradeShipPlayCount(0);
		FallenCity.SetPlayCount(0);
		SecretChamber.SetPlayCount(0);
		BossAnnihilation.PlayCount = 0;
		Arena.PlayCount = 0;
		// Both the free and the VIP field of honor counts start again.
		FOH.SetFreePlayCount(0);
		FOH.SetVipPlayCount(0);
		// Team and guild battlefields may be absent, and each is skipped when it is.
		if (TeamBattlefield != null)
			TeamBattlefield.PlayCount = 0;
		if (GuildBattlefield != null)
			GuildBattlefield.PlayCount = 0;
	}

	#endregion
}
