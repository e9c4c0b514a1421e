/*
 * Keeps one hero's client-side state as plain settable properties. A few derived properties look
 * rows up in Config.instance tables on every read instead of caching them. A hero starts either
 * from the six-argument constructor for a list entry or from the long constructor. The long one
 * sends most values through Update and then sets the fields Update does not touch, and later
 * server refreshes call Update again on the same object. Together, the Level setter and Update's
 * order of assignments decide OldLevel, and server time from Config.instance.GameConfig drives
 * IsBlocked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One of the account's heroes as the client keeps it: the hero list of the login (a few fields)
/// or the selected hero in full, from AccountHeroInfoGSResponse and the server's later updates.
/// Character.Items.cs holds its items, Character.Stats.cs its stats and buffs, Character.Progress.cs its timers,
/// quests and counters.
/// </summary>
public partial class Character
{
	#region Constructors

	/// <summary>
	/// Fills only the fields a hero-list entry needs; everything else keeps its default of zero,
	/// false, null or the empty costume list. Tradition is set before Level here, so the Level
	/// setter records OldLevel as Tradition * 100 with a level of 0. For example, tradition 2 gives
	/// 200.
	/// </summary>
	public Character(int nCharacterAccountId, int nCharacterId, int nFaceId, string sName, int nTradition, int nLevel)
	{
		CharacterAccountId = nCharacterAccountId;
		CharacterId = nCharacterId;
		FaceId = nFaceId;
		Name = sName;
		Tradition = nTradition;
		Level = nLevel;
	}

	/// <summary>
	/// Parameters that the shared Update signature also takes go through it, and the rest are
	/// assigned afterwards. On a fresh object Update sets Level while Tradition is still 0, so
	/// OldLevel ends up 0.
	/// </summary>
	public Character(int nCharacterAccountId, int nCharacterId, int nFaceId, string sName, int nLevel, long lnExp, int nAchievePoint, int nFamePoint,
		int nTradition, long lnGold, long lnOwnGold, int nInventorySlotCount, int nHp, int nFp, string sHpUpdateTime, string sMpUpdateTime,
		int nStrength, int nStamina, int nAgility, int nIntelligence, int nMaxHp, int nMaxMp, int nHpRecovery, int nMpRecovery,
		int nPhysicalOffense, int nMagicalOffense, int nPhysicalDefense, int nMagicalDefense, int nAccuracy, int nDodge, int nCritical, int nBlock,
		float fAttackSpeed, float fMoveSpeed, int nStatStrength, int nStatStamina, int nStatAgility, int nStatIntelligence, int nStatPoint,
		bool bStatAutoDistribution, int nMagicPowder, int nFameId, string sFameTitleKey, int nAchieveId, string sAchieveTitleKey,
		int nWarehouseSlotCount, long lnWarehouseGold, long lnWarehouseOwnGold, int nLastCompletedMainChapterId, int nOpenedContinentId,
		long lnMonsterKillCount, long lnBossMonsterKillCount, long lnComposeSuccessCount, long lnTranscendSuccessCount,
		long lnDifficulty1DungeonClearCount, long lnDifficulty2DungeonClearCount, long lnDifficulty3DungeonClearCount,
		int nHpPotionAutoRate, string sFreeItemPickTime, int nPickPoint, int nReceivedCheerCount,
		bool bIsLootGearGrade1, bool bIsLootGearGrade2, bool bIsLootGearGrade3, bool bIsLootGearGrade4, bool bIsLootGearGrade5,
		bool bIsLootJewel, bool bIsLootPotion, bool bIsLootGold, bool bIsLootMonsterEssense, bool bIsLootEtc,
		bool bPartyInviteRefused, bool bWhisperRefused, bool bTradeRequestRefused, bool bDualRequestRefused,
		bool bPushEnabled, bool bTrainingTimePushEnabled, bool bFieldOfHonorRankingChangePushEnabled, bool bReceiveMailPushEnabled,
		int nFieldOfHonorRanking, int nCurrentFieldOfHonorSuccessiveVictories, int nBestFieldOfHonorSuccessiveVictories,
		float fFieldOfHonorRankingRewardTime, int nStarEssense, int nHeart, string sActivatedAccountHeroPetId, int nOwnDia, int nBeadPowder,
		string sFreePetPickTime, int nPkPoint, int nVIPLevel, int nDia, int nTotalPurchasedDia, int nPetEquipSlotCount, int nBeadSocketCount)
	{
		// Mp is passed as 0 because Update never reads it. nFp has no Update parameter and goes to
		// Fp just below.
		Update(nCharacterAccountId, nCharacterId, nFaceId, sName, nLevel, lnExp, nAchievePoint, nFamePoint, nTradition, lnGold, lnOwnGold,
			nInventorySlotCount, nHp, 0, sHpUpdateTime, sMpUpdateTime, nStrength, nStamina, nAgility, nIntelligence, nMaxHp, nMaxMp,
			nHpRecovery, nMpRecovery, nPhysicalOffense, nMagicalOffense, nPhysicalDefense, nMagicalDefense, nAccuracy, nDodge, nCritical,
			nBlock, fAttackSpeed, fMoveSpeed, nStatStrength, nStatStamina, nStatAgility, nStatIntelligence, nStatPoint, bStatAutoDistribution,
			nMagicPowder, nFameId, sFameTitleKey, nAchieveId, sAchieveTitleKey, nWarehouseSlotCount, nStarEssense, nOwnDia, nBeadPowder,
			nPkPoint, nHeart);

		Fp = nFp;
		// HpBar starts equal to hp, but Update writes only Hp, so the two can differ after a later
		// refresh until HpBar is set again.
		HpBar = nHp;
		WarehouseGold = lnWarehouseGold;
		WarehouseOwnGold = lnWarehouseOwnGold;
		LastCompletedMainChapterId = nLastCompletedMainChapterId;
		OpenedContinentId = nOpenedContinentId;
		MonsterKillCount = lnMonsterKillCount;
		BossMonsterKillCount = lnBossMonsterKillCount;
		ComposeSuccessCount = lnComposeSuccessCount;
		TranscendSuccessCount = lnTranscendSuccessCount;
		Difficulty1DungeonClearCount = lnDifficulty1DungeonClearCount;
		Difficulty2DungeonClearCount = lnDifficulty2DungeonClearCount;
		Difficulty3DungeonClearCount = lnDifficulty3DungeonClearCount;
		HpPotionAutoRate = nHpPotionAutoRate;
		PickPoint = nPickPoint;
		IsLootGearGrade1 = bIsLootGearGrade1;
		IsLootGearGrade2 = bIsLootGearGrade2;
		IsLootGearGrade3 = bIsLootGearGrade3;
		IsLootGearGrade4 = bIsLootGearGrade4;
		IsLootGearGrade5 = bIsLootGearGrade5;
		IsLootJewel = bIsLootJewel;
		IsLootPotion = bIsLootPotion;
		IsLootGold = bIsLootGold;
		IsLootMonsterEssense = bIsLootMonsterEssense;
		IsLootEtc = bIsLootEtc;
		PartyInviteRefused = bPartyInviteRefused;
		WhisperRefused = bWhisperRefused;
		TradeRequestRefused = bTradeRequestRefused;
		DualRequestRefused = bDualRequestRefused;
		PushEnabled = bPushEnabled;
		TrainingTimePushEnabled = bTrainingTimePushEnabled;
		FieldOfHonorRankingChangePushEnabled = bFieldOfHonorRankingChangePushEnabled;
		ReceiveMailPushEnabled = bReceiveMailPushEnabled;
		FieldOfHonorRanking = nFieldOfHonorRanking;
		CurrentFieldOfHonorSuccessiveVictories = nCurrentFieldOfHonorSuccessiveVictories;
		BestFieldOfHonorSuccessiveVictories = nBestFieldOfHonorSuccessiveVictories;
		SetFieldOfHonorRewardRemainTime(fFieldOfHonorRankingRewardTime);
		ActivatedAccountHeroPetId = sActivatedAccountHeroPetId;
		FreePetPickTime = sFreePetPickTime;
		VIPLevel = nVIPLevel;
		Dia = nDia;
		TotalPurchasedDia = nTotalPurchasedDia;
		PetEquipSlotCount = nPetEquipSlotCount;
		BeadSocketCount = nBeadSocketCount;
	}

	#endregion

	#region Hero

	public int CharacterAccountId { get; set; }
	public int CharacterId { get; set; }
	public int FaceId { get; set; }
	public string Name { get; set; }
	public int Tradition { get; set; }
	/// <summary>
	/// Backing field for Level; in the shown code only the Level setter writes it, which keeps
	/// OldLevel in step.
	/// </summary>
	private int m_nLevel;

	/// <summary>
	/// Setting the level keeps the level counted before as OldLevel.
	/// </summary>
	public int Level
	{
		get { return m_nLevel; }
		set
		{
			// TotalLevel is read before m_nLevel changes, so it still uses the old level and
			// whatever Tradition holds at that moment. For example, tradition 1 at level 99 moving
			// to 100 gives OldLevel 199. Setting the same level again makes OldLevel equal to the
			// current TotalLevel.
			OldLevel = TotalLevel;
			m_nLevel = value;
		}
	}

	/// <summary>
	/// Written only by the Level setter; 0 until Level is first set.
	/// </summary>
	public int OldLevel { get; private set; }

	/// <summary>
	/// The level counted across traditions: tradition 2 at level 35 is 235.
	/// </summary>
	public int TotalLevel { get { return Tradition * 100 + Level; } }

	public long Experience { get; set; }

	/// <summary>
	/// Experience towards the next level, in percent.
	/// </summary>
	public float ExperiencePercentage
	{
		get
		{
			// Matches on hero class, level and tradition together, and the first matching row
			// wins.
			CharacterLevel characterLevel = Config.instance.CharacterLevelList.Find(a => a.CharacterId == CharacterId && a.Level == Level && a.Trandition == Tradition);
			// A missing row or a requirement of zero or less yields 0 rather than dividing by it.
			if (characterLevel == null || characterLevel.RequiredLevelUpExp <= 0)
				return 0f;

			// Multiplying by 100f makes the math float. For example, 450 of 1800 gives 25. Results
			// above 100 are not clamped.
			return Experience * 100f / characterLevel.RequiredLevelUpExp;
		}
	}

	public int CostumeId { get; set; }
	public bool CostumeVisible { get; set; }
	/// <summary>
	/// Initialized empty so HeroCostume can search it before any costume arrives.
	/// </summary>
	public List<HeroCostume> HeroCostumeList { get; set; } = new List<HeroCostume>();

	/// <summary>
	/// The owned costume that is worn, or null.
	/// </summary>
	public HeroCostume HeroCostume { get { return HeroCostumeList.Find(a => a.CostumeId == CostumeId); } }

	public int MountTierId { get; set; }
	public int MountLevel { get; set; }
	public int MountTierExp { get; set; }
	public int MountLevelExp { get; set; }
	/// <summary>
	/// Looked up on every read; null when no tier row has this id.
	/// </summary>
	public MountTier MountTier { get { return Config.instance.MountTierList.Find(a => a.Tier == MountTierId); } }

	public MountTierLevel MountTierLevel
	{
		get
		{
			MountTier mountTier = MountTier;
			// Null when either the tier or its level row is missing, so callers must check the
			// result.
			return mountTier == null ? null : mountTier.MountTierLevelList.Find(a => a.Level == MountLevel);
		}
	}

	public int Hp { get; set; }
	/// <summary>
	/// Kept apart from Hp: the long constructor copies hp into both, but Update changes only Hp.
	/// </summary>
	public int HpBar { get; set; }
	public int Fp { get; set; }
	/// <summary>
	/// Set through ParseTime, so an empty server string becomes DateTime.MinValue.
	/// </summary>
	public DateTime HpUpdateTime { get; set; }
	public DateTime MpUpdateTime { get; set; }

	/// <summary>
	/// The fatigue point limit of the hero's tradition.
	/// </summary>
	public int MaxFp { get { return Config.instance.TraditionList.Find(a => a.TraditionId == Tradition).MaxFP; } }

	public long Gold { get; set; }
	public long OwnGold { get; set; }
	/// <summary>
	/// Sum of both gold balances; neither balance is changed.
	/// </summary>
	public long TotalGold { get { return Gold + OwnGold; } }
	public int Dia { get; set; }
	public int OwnDia { get; set; }
	public long WarehouseGold { get; set; }
	public long WarehouseOwnGold { get; set; }
	public long MagicPowder { get; set; }
	public long StarEssense { get; set; }
	public long BeadPowder { get; set; }
	public long Heart { get; set; }
	public int PickPoint { get; set; }
	public int PkPoint { get; set; }

	public int VIPLevel { get; set; }
	public int VIPPoint { get; set; }
	public int TotalPurchasedDia { get; set; }
	public int TotalConsumedDia { get; set; }
	public int DailyAccumulateChargeDia { get; set; }
	public int ContinuationChargeDayCount { get; set; }
	/// <summary>
	/// Nullable, and null until a charge time is assigned.
	/// </summary>
	public DateTime? LastChargeTime { get; set; }

	/// <summary>
	/// Recomputed on each read through GetMyVIPLevel; null if no row matches VIPLevel.
	/// </summary>
	public VIPLevel MyVIPLevel { get { return GetMyVIPLevel(); } }

	public bool IsVIPMaxLevel
	{
		get
		{
			// True only when no row has a higher VipLevel than the hero's, and an empty
			// VIPLevelList also gives true. For example, with rows 0 to 10, VIPLevel 10 gives true
			// and 9 gives false.
			foreach (VIPLevel vipLevel in Config.instance.VIPLevelList)
			{
				if (vipLevel.VipLevel > VIPLevel)
					return false;
			}

			return true;
		}
	}

	public VIPLevel GetMyVIPLevel()
	{
		// First row whose VipLevel equals the hero's, or null.
		return Config.instance.VIPLevelList.Find(a => a.VipLevel == VIPLevel);
	}

	public int FamePoint { get; set; }
	public int FameId { get; set; }
	public string FameTitle { get; set; }
	public int AchievePoint { get; set; }
	public int AchieveId { get; set; }
	public string AchieveTitle { get; set; }

	public Fame CurrentFame { get { return Config.instance.FameList.Find(a => a.FameId == FameId); } }
	/// <summary>
	/// Achievements are matched per hero class as well as by id, unlike fames.
	/// </summary>
	public Achieve CurrentAchieve { get { return Config.instance.AchieveList.Find(a => a.AchieveId == AchieveId && a.CharacterId == CharacterId); } }

	/// <summary>
	/// The name in the color of the hero's chaotic step.
	/// </summary>
	public string ColoredName
	{
		get
		{
			// GetChaoticStep picks the highest step the hero's pk point has reached, or null.
			ChaoticStep chaoticStep = Config.instance.GetChaoticStep(PkPoint);
			// Wraps the name in a rich-text color tag. For example, color code #FF0000 and name
			// Hero give <color=#FF0000>Hero</color>. With no step the name is left bare.
			return chaoticStep == null ? Name : string.Format("<color={0}>{1}</color>", chaoticStep.ColorCode, Name);
		}
	}

	public int StatPoint { get; set; }
	public bool StatAutoDistribution { get; set; }
	public int PvpModeId { get; set; }
	public bool IsGM { get; set; }
	public int PatternId { get; set; }
	public float PatternEndTime { get; set; }
	public float FpAutoRecoveryRemainintTime { get; set; }
	public int AutomaticHpPotionId { get; set; }
	public int ManualHpPotionId { get; set; }
	public int HpPotionAutoRate { get; set; }
	public bool SmallPotionPrefered { get; set; }

	public bool IsLootGearGrade1 { get; set; }
	public bool IsLootGearGrade2 { get; set; }
	public bool IsLootGearGrade3 { get; set; }
	public bool IsLootGearGrade4 { get; set; }
	public bool IsLootGearGrade5 { get; set; }
	public bool IsLootJewel { get; set; }
	public bool IsLootPotion { get; set; }
	public bool IsLootGold { get; set; }
	public bool IsLootMonsterEssense { get; set; }
	public bool IsLootEtc { get; set; }

	public bool PartyInviteRefused { get; set; }
	public bool WhisperRefused { get; set; }
	public bool TradeRequestRefused { get; set; }
	public bool DualRequestRefused { get; set; }
	public bool GuildAutoJoinRefused { get; set; }
	public bool PushEnabled { get; set; }
	public bool TrainingTimePushEnabled { get; set; }
	public bool FieldOfHonorRankingChangePushEnabled { get; set; }
	public bool ReceiveMailPushEnabled { get; set; }

	/// <summary>
	/// The hero as the game server shows it to everyone, from the town entry.
	/// </summary>
	public AccountHero MyAccountHero { get; set; }

	public Guild Guild { get; set; }
	public Party MyParty { get; set; }

	/// <summary>
	/// Refreshes the hero from the game server's copy (PDAccountHero); the slot counts and update
	/// times are handed back unchanged by the callers. The packet's mp has no use on this hero.
	/// </summary>
	public void Update(int nCharacterAccountId, int nCharacterId, int nFaceId, string sName, int nLevel, long lnExp, int nAchievePoint, int nFamePoint,
		int nTradition, long lnGold, long lnOwnGold, int nInventorySlotCount, int nHp, int nMp, string sHpUpdateTime, string sMpUpdateTime,
		int nStrength, int nStamina, int nAgility, int nIntelligence, int nMaxHp, int nMaxMp, int nHpRecovery, int nMpRecovery,
		int nPhysicalOffense, int nMagicalOffense, int nPhysicalDefense, int nMagicalDefense, int nAccuracy, int nDodge, int nCritical, int nBlock,
		float fAttackSpeed, float fMoveSpeed, int nStatStrength, int nStatStamina, int nStatAgility, int nStatIntelligence, int nStatPoint,
		bool bStatAutoDistribution, int nMagicPowder, int nFameId, string sFameTitleKey, int nAchieveId, string sAchieveTitleKey,
		int nWarehouseSlotCount, int nStarEssense, int nOwnDia, int nBeadPowder, int nPkPoint, int nHeart)
	{
		// Level is set before Tradition, so the Level setter captures the previous TotalLevel with
		// the previous tradition. For example, tradition 1 at level 50 updated to tradition 2 at
		// level 1 gives OldLevel 150.
		CharacterAccountId = nCharacterAccountId;
		CharacterId = nCharacterId;
		FaceId = nFaceId;
		Name = sName;
		Level = nLevel;
		Experience = lnExp;
		AchievePoint = nAchievePoint;
		FamePoint = nFamePoint;
		Tradition = nTradition;
		Gold = lnGold;
		OwnGold = lnOwnGold;
		InventorySlotCount = nInventorySlotCount;
		Hp = nHp;
		// An empty string becomes DateTime.MinValue; a string that parses in neither form throws
		// from DateTime.Parse.
		HpUpdateTime = ParseTime(sHpUpdateTime);
		MpUpdateTime = ParseTime(sMpUpdateTime);
		Strength = nStrength;
		Stamina = nStamina;
		Agility = nAgility;
		Intelligence = nIntelligence;
		MaxHp = nMaxHp;
		MaxMp = nMaxMp;
		HpRecovery = nHpRecovery;
		MpRecovery = nMpRecovery;
		PhysicalOffense = nPhysicalOffense;
		MagicalOffense = nMagicalOffense;
		PhysicalDefense = nPhysicalDefense;
		MagicalDefense = nMagicalDefense;
		Accuracy = nAccuracy;
		Dodge = nDodge;
		Critical = nCritical;
		Block = nBlock;
		AttackSpeed = fAttackSpeed;
		MoveSpeed = fMoveSpeed;
		StatStrength = nStatStrength;
		StatStamina = nStatStamina;
		StatAgility = nStatAgility;
		StatIntelligence = nStatIntelligence;
		StatPoint = nStatPoint;
		StatAutoDistribution = bStatAutoDistribution;
		// The int arguments widen to these long currency properties.
		MagicPowder = nMagicPowder;
		FameId = nFameId;
		// A null or empty key gives an empty title; any other key is looked up in
		// Config.instance.Dic for the display text.
		FameTitle = string.IsNullOrEmpty(sFameTitleKey) ? string.Empty : Config.instance.Dic[sFameTitleKey];
		AchieveId = nAchieveId;
		AchieveTitle = string.IsNullOrEmpty(sAchieveTitleKey) ? string.Empty : Config.instance.Dic[sAchieveTitleKey];
		WarehouseSlotCount = nWarehouseSlotCount;
		StarEssense = nStarEssense;
		OwnDia = nOwnDia;
		BeadPowder = nBeadPowder;
		PkPoint = nPkPoint;
		Heart = nHeart;
	}

	/// <summary>
	/// The game server's times, "yyyy-MM-dd HH:mm:ss" with or without an offset; an empty one is
	/// the earliest time.
	/// </summary>
	private static DateTime ParseTime(string sTime)
	{
		// Null or empty input maps to DateTime.MinValue, which stands for no time.
		if (string.IsNullOrEmpty(sTime))
			return DateTime.MinValue;

		DateTimeOffset dto;
		// First tries the exact form ending in an offset such as +09:00, using the invariant
		// culture.
		if (DateTimeOffset.TryParseExact(sTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dto))
			return dto.DateTime;

		// For strings without an offset, this fallback uses the current culture's rules and throws
		// FormatException when nothing parses.
		return DateTime.Parse(sTime);
	}

	/// <summary>
	/// Refreshes only the achievement id, title and points, with the same title rule as Update.
	/// </summary>
	public void UpdateAchieve(int nAchieveId, string sAchieveTitleKey, int nAchievePoint)
	{
		AchieveId = nAchieveId;
		AchieveTitle = string.IsNullOrEmpty(sAchieveTitleKey) ? string.Empty : Config.instance.Dic[sAchieveTitleKey];
		AchievePoint = nAchievePoint;
	}

	/// <summary>
	/// Changes only the fame id and title; FamePoint is left as it is.
	/// </summary>
	public void UpdateFame(int nFameId, string sFameTitleKey)
	{
		FameId = nFameId;
		FameTitle = string.IsNullOrEmpty(sFameTitleKey) ? string.Empty : Config.instance.Dic[sFameTitleKey];
	}

	/// <summary>
	/// 0 when the hero is free, else the type of its block that is still running (1 chat, 2 play).
	/// </summary>
	public int IsBlocked()
	{
		// Block expiry is compared with GameConfig's current server time.
		DateTime now = Config.instance.GameConfig.GetCurrentServerTime();
		int nType = 0;
		// Scans the whole block table and keeps the largest Type among this hero's unexpired
		// blocks. For example, an active chat block (1) and an active play block (2) give 2. Once
		// the play block's time has passed, the result is 1.
		foreach (AccountHeroBlock block in Config.instance.AccountHeroBlockList)
		{
			// Blocks are matched against CharacterAccountId, and a block ending exactly now counts
			// as expired.
			if (block.AccountHeroId == CharacterAccountId && block.BlockTime > now && block.Type > nType)
				nType = block.Type;
		}

		return nType;
	}

	#endregion
}
