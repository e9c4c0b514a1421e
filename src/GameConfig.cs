/*
 * Holds the game server's settings as plain settable properties that other code fills, and keeps a
 * server clock. Once ServerTime and RealtimeSinceStartup are set together, GetCurrentServerTime
 * projects the server's present time from Unity's Time.realtimeSinceStartup.
 * UpdatePreviousServerTime and GetPreviousServerTime keep one earlier reading to compare against.
 * MaxHeroLevel scans Config.instance.CharacterLevelList to rank tradition and level together.
 */
using System;
using UnityEngine;

/// <summary>
/// The game server's settings from the game data, and the server clock.
/// ServerTime is the server's time when RealtimeSinceStartup (the local clock) was taken.
/// </summary>
public class GameConfig
{
	/// <summary>
	/// Set it in the same step as RealtimeSinceStartup; pairing it with a stale local reading
	/// shifts every later GetCurrentServerTime by the gap.
	/// </summary>
	public DateTime ServerTime { get; set; }
	/// <summary>
	/// Seconds on Unity's Time.realtimeSinceStartup, which Time.timeScale does not scale.
	/// </summary>
	public float RealtimeSinceStartup { get; set; }
	public int DailyQuestRoundCount { get; set; }
	public int SuppressionQuestRoundCount { get; set; }
	public int StoryDungeonEnterCount { get; set; }
	public int StoryDungeonLimitTime { get; set; }
	public int StoryDungeonRewardDuration { get; set; }
	public int TrainingStartDelayTime { get; set; }
	public int TrainingTimeMaxAmount { get; set; }
	public int Training2xExpInterval { get; set; }
	public int Training2xExpGold { get; set; }
	public int Training4xExpInterval { get; set; }
	public int Training4xExpUnOwnDia { get; set; }
	public int PickWarehouseSlotCount { get; set; }
	public int PickFreeInterval { get; set; }
	public int Pick1xUnOwnDia { get; set; }
	public int Pick10xUnOwnDia { get; set; }
	public int MaxFriendCount { get; set; }
	public int MaxEnemyFriendCount { get; set; }
	public int MaxBlockFriendCount { get; set; }
	public int TradeRequestDuration { get; set; }
	public int TradeSlotCount { get; set; }
	public int MarketRegistLimitCount { get; set; }
	public int ResurrectionUnOwnDia { get; set; }
	public int DailyQuestRoundClearUnOwnDia { get; set; }
	public int DailyQuestStarGradeUpGold { get; set; }
	public int DailyQuestClearUnOwnDiaPerRound { get; set; }
	public int SuppressionQuestRewardOwnDia { get; set; }
	public int MaxDailyGoldBarUseCount { get; set; }
	public int PartyMemberMaxCount { get; set; }
	public int PartyRequestReceiveMaxCount { get; set; }
	public int SurroundingPartyMaxCount { get; set; }
	public int SurroundingUserMaxCount { get; set; }
	public int PraiseTotalGoldExp { get; set; }
	public int PraiseTotalGoldFame { get; set; }
	public int PraiseUnOwnDiaExp { get; set; }
	public int PraiseUnOwnDiaFame { get; set; }
	public int FlyRequiredMainQuestId { get; set; }
	public int MountEnchantRequiredMainQuestId { get; set; }
	public int PraiseUnOwnDia { get; set; }
	public int TownWaitingPkPointDecInterval { get; set; }
	public int TownWaitingPkPointDecAmount { get; set; }
	public int BeadInventorySlotCount { get; set; }
	public int BeadSocketCount { get; set; }
	public int BeadMakeStepChangeUnOwnDia { get; set; }
	public int PickPetWarehouseSlotCount { get; set; }
	public int PetInventorySlotCount { get; set; }
	public int PetEquipSlotCount { get; set; }
	public int PickPetFreeInterval { get; set; }
	public int PickPet1xUnOwnDia { get; set; }
	public int PickPet10xUnOwnDia { get; set; }
	public int PickCostume1xUnOwnDia { get; set; }
	public int PickCostume10xUnOwnDia { get; set; }
	public int GuildRequiredMainQuestId { get; set; }
	public int GuildExecutiveMemberCount { get; set; }
	public int GuildMemberMaxCount { get; set; }
	public int GuildMakeRequiredHeroLevel { get; set; }
	public int GuildBuffLevelMax { get; set; }
	public int PartyDungeonAdInterval { get; set; }
	public int EssenceExchangeDuration { get; set; }
	public int EssenceExchangeRoundCount { get; set; }
	public int InventorySlotMaxCount { get; set; }
	public int WarehouseSlotMaxCount { get; set; }
	public int GuildJoinInterval { get; set; }
	public int GearRuneInheritGoldRate { get; set; }
	public int GearRuneInheritUnOwnDia { get; set; }
	public int GearComposeBlessRate1 { get; set; }
	public int GearComposeBlessRate2 { get; set; }
	public int GearComposeBlessRate3 { get; set; }
	public int HeroHighLevelMinLevel { get; set; }
	public int FpRecoveryAmount { get; set; }
	public int FpRecoveryInterval { get; set; }
	public int GuildBreakUpDelayTime { get; set; }
	public int GuildBreakUpInformInterval { get; set; }
	public int PartyInvitationLifetime { get; set; }
	/// <summary>
	/// These three gold amounts are long, unlike the int settings above, so they can go past int's
	/// range.
	/// </summary>
	public long PraiseTotalGold { get; set; }
	public long GuildMakeRequiredOwnGold { get; set; }
	public long GearRuneInheritGold { get; set; }
	public float ElementalLevelWeightingFactor { get; set; }
	public float MarketFeeRate { get; set; }
	public float TakeoffMotionDuration { get; set; }
	public float HelpDisplayDuration { get; set; }
	public float HelpDisplayInterval { get; set; }
	public float MonsterReturnDistance { get; set; }
	public float AutomaticHpPotionCoolTime { get; set; }
	public float ManualHpPotionCoolTime { get; set; }
	/// <summary>
	/// Regex patterns kept as strings; nothing here compiles or checks them.
	/// </summary>
	public string NameRegex { get; set; }
	public string GuildNameRegex { get; set; }
	public bool PartyInvitationPopupDisplayed { get; set; }
	public bool MarketPetSaleable { get; set; }
	public bool LanguageChatEnabled { get; set; }
	public bool AutoBattleBaseSetting { get; set; }
	public bool AutoQuestBaseSetting { get; set; }
	public bool BlessScrollEnabled { get; set; }
	public int GouthanMineMiningCount { get; set; }

	/// <summary>
	/// Private, so only UpdatePreviousServerTime writes it; it stays DateTime.MinValue until that
	/// first runs.
	/// </summary>
	private DateTime m_previousServerTime;

	/// <summary>
	/// The server's time now: the last server time taken, plus the local time since.
	/// </summary>
	public DateTime GetCurrentServerTime()
	{
		// Suppose ServerTime is 12:00:00, taken at local 100.0 s, and the local clock now reads
		// 130.5 s. Then the gap is 30.5 s, which gives 12:00:30.5.
		return ServerTime + TimeSpan.FromSeconds(Time.realtimeSinceStartup - RealtimeSinceStartup);
	}

	/// <summary>
	/// Keeps the server's time now, to tell later when the server day changed.
	/// </summary>
	public void UpdatePreviousServerTime()
	{
		// Reads through GetCurrentServerTime, so it means something only after ServerTime and
		// RealtimeSinceStartup are set.
		m_previousServerTime = GetCurrentServerTime();
	}

	public DateTime GetPreviousServerTime()
	{
		return m_previousServerTime;
	}

	/// <summary>
	/// The highest level a hero reaches, counted across traditions.
	/// </summary>
	public int MaxHeroLevel
	{
		get
		{
			// Starts at 0, so an empty CharacterLevelList gives 0.
			int nMaxLevel = 0;
			foreach (CharacterLevel characterLevel in Config.instance.CharacterLevelList)
				nMaxLevel = Math.Max(nMaxLevel, characterLevel.Trandition * 100 + characterLevel.Level);

			return nMaxLevel;
		}
	}
}
