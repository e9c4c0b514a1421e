using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hero's place and movement, timed buffs, quests, timers and counters.
/// </summary>
public partial class Character
{
	#region Place and movement

	public int ContinentId { get; set; }
	public int OpenedContinentId { get; set; }
	public int LocationId { get; set; }
	public InDungeonInfo InDungeonInfo { get; set; } = new InDungeonInfo();
	public PlayerLocation PartyLocation { get; set; }
	public int StoryDungeonId { get; set; }
	public int StoryDungeonDifficultyLevel { get; set; }
	public int SucceededStoryDungeonId { get; set; }
	public bool IsRetryStoryDungeon { get; set; }
	public int SkyDungeonId { get; set; }
	public int SecretChamberFloor { get; set; }
	public long GuildDungeonId { get; set; }
	public int GuildDungeonDamage { get; set; }
	public int AbyssTowerFloor { get; set; }
	public int AbyssTowerSweepCount { get; set; }
	public int SelectedFlyDungeon { get; set; }
	public bool IsFirstPlay { get; set; }
	public bool IsDungeonParty { get; set; }

	public bool AutoQuest { get; set; }
	public bool AutoDailyQuest { get; set; }
	public bool AutoSuppressionQuest { get; set; }
	public int AutomoveContinentId { get; set; } = -1;
	public Vector3 AutomovePosition { get; set; }
	public float AutoMoveStoppingDistance { get; set; }
	public bool AutoMoveEndFly { get; set; }
	public bool IsAutoMovingByIllust { get; set; }
	public int ForceMovePlaceId { get; set; }

	public bool Teleport { get; set; }
	public bool IsTeleport { get; set; }
	public int TeleportContinentID { get; set; }
	public Vector3 TeleportPosition { get; set; }
	public float TeleportRotationY { get; set; }

	public bool IsFlying { get; set; }
	public bool IsLanding { get; set; }
	public bool IsRiding { get; set; }

	public void UpdateOpenContinent(int nContinentId)
	{
		OpenedContinentId = nContinentId;
	}

	#endregion

	#region Party

	public bool partyDungeonReady { get; private set; }
	public DateTime PartyDungeonAdvertiseTime { get; set; }
	public long PartyInvitationInstanceId { get; set; }
	public int PartyInvitationMasterId { get; set; }
	public string PartyInvitationMasterName { get; set; }

	public void SetPartyDungeonReady(bool bReady)
	{
		partyDungeonReady = bReady;
	}

	#endregion

	#region Timed buffs

	/// <summary>
	/// Buffs with an end time on the Time.realtimeSinceStartup clock. The skill buffs raise the
	/// offense amplifiers (1), the defense amplifiers (2) or the critical (3).
	/// </summary>
	public List<BaseBuff> BuffList { get; set; } = new List<BaseBuff>();
	public List<BaseBuff> GoldBuffList { get; set; } = new List<BaseBuff>();
	public List<BaseBuff> DiaBuffList { get; set; } = new List<BaseBuff>();

	/// <summary>
	/// The five elixirs, by their item's Value1 - 1.
	/// </summary>
	public List<BaseBuff> ElixirList { get; set; } = new List<BaseBuff>
	{
		new BaseBuff((int)ATTRIBUTES.GROW_UP_HERO_ATTACK, 0f),
		new BaseBuff((int)ATTRIBUTES.GROW_UP_HERO_HP, 0f),
		new BaseBuff((int)ATTRIBUTES.GROW_UP_HERO_ARMOR, 0f),
		new BaseBuff((int)ATTRIBUTES.GROW_UP_HERO_EXP, 0f),
		new BaseBuff((int)ATTRIBUTES.FORCE_SESSION_DROP, 0f),
	};

	/// <summary>
	/// The four guild buffs, by BuffId - 1; the value is a multiplier (1 for none).
	/// </summary>
	public List<BaseBuff> GuildBuffList { get; set; } = new List<BaseBuff>
	{
		new BaseBuff(0, 1f), new BaseBuff(0, 1f), new BaseBuff(0, 1f), new BaseBuff(0, 1f),
	};

	public BaseBuff WorldBuff { get; set; } = new BaseBuff(0, 0f);
	public BaseBuff FullMoonBuff { get; private set; }
	public int FullMoonBuffId { get; private set; }

	public void AddBuff(int nType, float fFactor, float fEndTime)
	{
		int[] attrIds = GetSkillBuffAttrIds(nType);
		BuffList.RemoveAll(a => Array.IndexOf(attrIds, a.AttrId) >= 0);
		foreach (int nAttrId in attrIds)
			BuffList.Add(new BaseBuff(nAttrId, fFactor, fEndTime));
	}

	/// <summary>
	/// Ends the skill buffs.
	/// </summary>
	public void RemoveBuff()
	{
		for (int nType = 1; nType <= 3; nType++)
		{
			int[] attrIds = GetSkillBuffAttrIds(nType);
			BuffList.RemoveAll(a => Array.IndexOf(attrIds, a.AttrId) >= 0);
		}
	}

	private static int[] GetSkillBuffAttrIds(int nType)
	{
		switch (nType)
		{
			case 1: return new int[] { (int)Attribute.PhysicalOffenseAmp, (int)Attribute.MagicalOffenseAmp };
			case 2: return new int[] { (int)Attribute.PhysicalDefenseAmp, (int)Attribute.MagicalDefenseAmp };
			case 3: return new int[] { (int)Attribute.Critical };
			default: return new int[0];
		}
	}

	/// <summary>
	/// Starts the money buff bought with gold (the first) or with dia (the others).
	/// </summary>
	public void AddGoldBuff()
	{
		StartMoneyBuff(GoldBuffList, Config.instance.MoneyBuffList.Find(a => a.BuffId == 1));
	}

	public void AddDiaBuff()
	{
		StartMoneyBuff(DiaBuffList, Config.instance.MoneyBuffList.Find(a => a.BuffId != 1));
	}

	private static void StartMoneyBuff(List<BaseBuff> buffs, MoneyBuff moneyBuff)
	{
		buffs.Clear();
		if (moneyBuff == null)
			return;

		float fEndTime = Time.realtimeSinceStartup + moneyBuff.Duration;
		foreach (MoneyBuffAttr attr in moneyBuff.MoneyBuffAttrList)
			buffs.Add(new BaseBuff(attr.AttrId, attr.Value, fEndTime));
	}

	public void ClearGoodsBuffs()
	{
		GoldBuffList.Clear();
		DiaBuffList.Clear();
	}

	public void SetFullMonBuff(int nBuffId, float fRemainingTime)
	{
		FullMoonBuffId = nBuffId;
		FullMoonBuff fullMoonBuff = Config.instance.FullMoonBuffList.Find(a => a.BuffId == nBuffId);
		FullMoonBuff = fullMoonBuff == null ? null : new BaseBuff(fullMoonBuff.AttrId, fullMoonBuff.Value, Time.realtimeSinceStartup + fRemainingTime);
	}

	public void SetGuildBuff(int nBuffId, int nLevel, float fRemainingTime)
	{
		GuildBuff guildBuff = Config.instance.GuildBuffList.Find(a => a.BuffId == nBuffId);
		GuildBuffLevel guildBuffLevel = guildBuff == null ? null : guildBuff.GuildBuffLevelList.Find(a => a.Level == nLevel);
		GuildBuffList[nBuffId - 1].SetValue(guildBuffLevel == null ? 1f : guildBuffLevel.Factor, Time.realtimeSinceStartup + fRemainingTime);
	}

	#endregion

	#region Quests

	public MainQuest MainQuest { get; set; }
	public MainQuest PrevMainQuest { get; set; }
	public int MainQuestId { get { return MainQuest == null ? 0 : MainQuest.MainQuestId; } }
	public int LastCompletedMainChapterId { get; set; }

	/// <summary>
	/// The server date the daily quests belong to.
	/// </summary>
	public DateTime Date { get; set; }
	public DailyQuest DailyQuest { get; set; }
	public DailyQuest DailyQuestOfLastDate { get; set; }
	public SuppressionQuest SuppressionQuest { get; set; }
	public SuppressionQuest SuppressionQuestOfLastDate { get; set; }
	public bool OpenDailyQuestPopupAuto { get; set; }
	public bool OpenSupressionQuestPopupAuto { get; set; }

	public void UpdateChapter(int nChapterId)
	{
		LastCompletedMainChapterId = nChapterId;
	}

	/// <summary>
	/// Counts a kill of the monster in the current daily and suppression quest rounds; with a
	/// date, only when it is the quests' date.
	/// </summary>
	public void UpdateDailyQuestRound(DateTime date, int nMonsterId)
	{
		if (date.Date != Date.Date)
			return;

		UpdateDailyQuestRound(nMonsterId);
	}

	public void UpdateDailyQuestRound(int nMonsterId)
	{
		if (DailyQuest != null && DailyQuest.CurrentRound != null && DailyQuest.CurrentRound.MonsterId == nMonsterId
			&& DailyQuest.CurrentRound.MonsterKillCount < DailyQuest.CurrentRound.MonsterCount)
			DailyQuest.CurrentRound.MonsterKillCount++;

		if (SuppressionQuest != null && SuppressionQuest.CurrentRound != null && SuppressionQuest.CurrentRound.MonsterId == nMonsterId
			&& SuppressionQuest.CurrentRound.MonsterKillCount < SuppressionQuest.CurrentRound.MonsterCount)
			SuppressionQuest.CurrentRound.MonsterKillCount++;
	}

	#endregion

	#region Timers

	/// <summary>
	/// Seconds of training the server counted, and when (Time.realtimeSinceStartup) they were
	/// taken or training last started.
	/// </summary>
	public float TrainingTime { get; set; }
	public float StartTrainingTime { get; set; }
	public bool IsTraining { get; private set; }

	/// <summary>
	/// The seconds of training so far, up to the most training counts.
	/// </summary>
	public int CurrentTrainingTime
	{
		get
		{
			float fTime = TrainingTime + (IsTraining ? Time.realtimeSinceStartup - StartTrainingTime : 0f);
			return Mathf.Min((int)fTime, Config.instance.GameConfig.TrainingTimeMaxAmount);
		}
	}

	public void StartTraining()
	{
		IsTraining = true;
		StartTrainingTime = Time.realtimeSinceStartup;
	}

	public void EndTraining()
	{
		TrainingTime = CurrentTrainingTime;
		IsTraining = false;
	}

	/// <summary>
	/// The training reward was taken: the count starts again from now.
	/// </summary>
	public void ResetTraining()
	{
		TrainingTime = 0f;
		StartTrainingTime = Time.realtimeSinceStartup;
	}

	private float m_fFreeItemPickElapsedTime;
	private float m_fFreeItemPickRealtime;
	private float m_fFreePetPickElapsedTime;
	private float m_fFreePetPickRealtime;

	/// <summary>
	/// When the last free pet pick was made, "yyyy-MM-dd HH:mm:ss zzz" in server time.
	/// </summary>
	public string FreePetPickTime { get; set; }

	/// <summary>
	/// Seconds since the last free item (pet) pick.
	/// </summary>
	public int CurrentFreeItemPickDuration { get { return (int)(m_fFreeItemPickElapsedTime + Time.realtimeSinceStartup - m_fFreeItemPickRealtime); } }
	public int CurrentFreePetPickDuration { get { return (int)(m_fFreePetPickElapsedTime + Time.realtimeSinceStartup - m_fFreePetPickRealtime); } }

	public void SetFreeItemPickDuration(float fElapsedTime)
	{
		m_fFreeItemPickElapsedTime = fElapsedTime;
		m_fFreeItemPickRealtime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// Takes the time since the last free pet pick from FreePetPickTime.
	/// </summary>
	public void SetFreePetPickDuration()
	{
		m_fFreePetPickElapsedTime = string.IsNullOrEmpty(FreePetPickTime) ? float.MaxValue / 2
			: (float)(Config.instance.GameConfig.GetCurrentServerTime() - ParseTime(FreePetPickTime)).TotalSeconds;
		m_fFreePetPickRealtime = Time.realtimeSinceStartup;
	}

	private float m_fFieldOfHonorRankingRewardTime;
	private float m_fFieldOfHonorWaitingTime;

	/// <summary>
	/// Seconds until the next field of honor ranking reward.
	/// </summary>
	public int CurrentFieldOfHonorRankingRewardRemainTime { get { return (int)(m_fFieldOfHonorRankingRewardTime - Time.realtimeSinceStartup); } }

	public void SetFieldOfHonorRewardRemainTime(float fRemainingTime)
	{
		m_fFieldOfHonorRankingRewardTime = Time.realtimeSinceStartup + fRemainingTime;
	}

	public void SetFieldOfHonorWaitingTime(float fWaitingTime)
	{
		m_fFieldOfHonorWaitingTime = Time.realtimeSinceStartup + fWaitingTime;
	}

	/// <summary>
	/// Seconds played today as the server counted at the town entry, and the server time then.
	/// </summary>
	public float LoginTime { get; set; }
	public DateTime StartCharacterLoginTime { get; set; }

	#endregion

	#region Counters

	public long MonsterKillCount { get; private set; }
	public long BossMonsterKillCount { get; private set; }
	public int dailyMonsterKillCount { get; set; }
	public long ComposeSuccessCount { get; private set; }
	public long TranscendSuccessCount { get; private set; }
	public long Difficulty1DungeonClearCount { get; private set; }
	public long Difficulty2DungeonClearCount { get; private set; }
	public long Difficulty3DungeonClearCount { get; private set; }

	public void AddMonsterkillCount() { MonsterKillCount++; }
	public void AddBossMonsterKillCount() { BossMonsterKillCount++; }
	public void AddDailyMonsterKillCount() { dailyMonsterKillCount++; }
	public void AddComposeSuccessCount() { ComposeSuccessCount++; }
	public void AddDifficulty1DungeonClearCount() { Difficulty1DungeonClearCount++; }
	public void AddDifficulty2DungeonClearCount() { Difficulty2DungeonClearCount++; }
	public void AddDifficulty3DungeonClearCount() { Difficulty3DungeonClearCount++; }

	public int ConLoginCount { get; set; }
	public int AccLoginCount { get; set; }
	public int FieldOfHonorRanking { get; set; }
	public int CurrentFieldOfHonorSuccessiveVictories { get; set; }
	public int BestFieldOfHonorSuccessiveVictories { get; set; }
	public int ArenaWinnerId { get; set; }
	public bool PossiblePraise { get; set; }
	public bool PossibleGuildBattlefieldStatuePraise { get; set; }
	public List<int> EnemyIdList { get; set; } = new List<int>();

	/// <summary>
	/// The heroes cheered on the day of the last cheer.
	/// </summary>
	public List<int> CheerAccountHeroList { get; set; } = new List<int>();
	private DateTime m_cheerDate;

	public int GetCheerCount()
	{
		return CheerAccountHeroList.Count;
	}

	public void AddCheerHero(DateTime date, int nAccountHeroId)
	{
		if (m_cheerDate != date.Date)
		{
			m_cheerDate = date.Date;
			CheerAccountHeroList.Clear();
		}

		CheerAccountHeroList.Add(nAccountHeroId);
	}

	private DateTime m_revivalDate;
	private int m_nRevivalCount;

	/// <summary>
	/// Revivals used on the current server day.
	/// </summary>
	public int GetRevivalCount()
	{
		return m_revivalDate == Config.instance.GameConfig.GetCurrentServerTime().Date ? m_nRevivalCount : 0;
	}

	public void SetRevivalCount(DateTime date, int nCount)
	{
		m_revivalDate = date.Date;
		m_nRevivalCount = nCount;
	}

	public void AddRevivalCount()
	{
		SetRevivalCount(Config.instance.GameConfig.GetCurrentServerTime(), GetRevivalCount() + 1);
	}

	/// <summary>
	/// Counts dia bought on a day: the day's total, and the run of days in a row with a purchase.
	/// </summary>
	public void UpdateChargeDia(DateTime date, int nChargedDia)
	{
		if (LastChargeTime != null && LastChargeTime.Value.Date == date.Date)
		{
			DailyAccumulateChargeDia += nChargedDia;
		}
		else
		{
			ContinuationChargeDayCount = LastChargeTime != null && LastChargeTime.Value.Date == date.Date.AddDays(-1) ? ContinuationChargeDayCount + 1 : 1;
			DailyAccumulateChargeDia = nChargedDia;
		}

		LastChargeTime = date.Date;
	}

	#endregion
}
