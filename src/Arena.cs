/*
 * Arena mission data and related records. ArenaMember tracks one participant's kills and points,
 * and ArenaAvailableReward lists reward items. Arena holds fixed mission settings plus play
 * counts, winner buffs and admission flags, and ArenaStatue mirrors a PDArenaStatue packet with a
 * combined level. Arena admission works as a bit set, as in AnkouTomb: the condition setters build
 * it up and IsEnterAdmitted and IsRealEnterAdmitted read it. ArenaWinnerBuff is a plain BaseBuff
 * carrying an attribute id and value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ClientCommon.PacketData;

/*! \class ArenaMember
    \brief Arena member data.
    
    AccountHeroId : account hero id
    Name : hero name
    KillCount : kill count
    Point : point
    PointUpdateTime : update time
*/
public class ArenaMember {
    public ArenaMember(PDAccountHero arenaMember) {
        this.AccountHeroId = arenaMember.accountHeroId;
        this.Name = arenaMember.name;
        // Only the id and name come from the packet; kill count and point start at 0, and
        // PointUpdateTime at DateTimeOffset.MinValue, until UpdateBattleFieldMember runs.
        this.KillCount = 0;
        this.Point = 0;
        this.PointUpdateTime = DateTimeOffset.MinValue;
    }

    /// <summary>
    /// Setters are public, so these fields can also be changed without UpdateBattleFieldMember.
    /// </summary>
    public int AccountHeroId { get; set; }

    public string Name { get; set; }

    public int KillCount { get; set; }

    public int Point { get; set; }

    public DateTimeOffset PointUpdateTime { get; set; }

    /// <summary>
    /// Replaces all three score fields at once; the values are stored as given, not added to the
    /// current ones.
    /// </summary>
    public void UpdateBattleFieldMember(int nKillCount, int nPoint, DateTimeOffset dateTimeOffset) {
        this.KillCount = nKillCount;
        this.Point = nPoint;
        this.PointUpdateTime = dateTimeOffset;
    }
}

/*! \class ArenaAvailableReward
    \brief Arena available reward.
*/
public class ArenaAvailableReward {
    public ArenaAvailableReward(int nRewardNo, int nItemId) {
        this.RewardNo = nRewardNo;
        this.ItemId = nItemId;
    }

    public int RewardNo { get; private set; }

    public int ItemId { get; private set; }
}


/*! \class Arena
    \brief Arena mission data.
*/
public class Arena : IFlightMission {
    /// <summary>
    /// Stores each argument unchanged; no value is validated or derived here.
    /// </summary>
    public Arena(int nRequiredMainQuestId,
        int nRecommendPower,
                string sSceneName,
                float fStartXPosition,
                float fStartYPosition,
                float fStartZPosition,
                int nStartDelayTime,
                int nLimitTime,
                int nMaxMemberCount,
                int nPointPerKill,
                int nWinnerPoint,
                int nWinnerBuffDuration,
                int nLocationId,
                int nTeleportConsumeFp,
                int nMaxPlayCount,
                int nRequiredMountTier,
                int nResurrectionInvincibleTime) {
        this.RequiredMainQuestId = nRequiredMainQuestId;
        this.RecommendPower = nRecommendPower;
        this.SceneName = sSceneName;
        this.StartXPosition = fStartXPosition;
        this.StartYPosition = fStartYPosition;
        this.StartZPosition = fStartZPosition;
        this.StartDelayTime = nStartDelayTime;
        this.LimitTime = nLimitTime;
        this.MaxMemberCount = nMaxMemberCount;
        this.PointPerKill = nPointPerKill;
        this.WinnerPoint = nWinnerPoint;
        this.WinnerBuffDuration = nWinnerBuffDuration;
        this.LocationId = nLocationId;
        this.TeleportConsumeFp = nTeleportConsumeFp;
        this.MaxPlayCount = nMaxPlayCount;
        this.RequiredMountTier = nRequiredMountTier;
        this.ResurrectionInvincibleTime = nResurrectionInvincibleTime;
        // Winner buffs, rewards and open schedules start as empty lists.
        this.ArenaWinnerBuffList = new List<BaseBuff>();
        this.ArenaAvailableRewardList = new List<ArenaAvailableReward>();
        this.OpenScheduleList = new List<OpenSchedule>();
    }

    public int RequiredMainQuestId { get; private set; }
    public int RecommendPower { get; private set; }
    public string SceneName { get; private set; }
    public float StartXPosition { get; private set; }
    public float StartYPosition { get; private set; }
    public float StartZPosition { get; private set; }
    public int StartDelayTime { get; private set; }
    public int LimitTime { get; private set; }
    public int MaxMemberCount { get; private set; }
    public int PointPerKill { get; private set; }
    public int WinnerPoint { get; private set; }
    public int WinnerBuffDuration { get; private set; }
    public int LocationId { get; private set; }
    public int TeleportConsumeFp { get; private set; }
    public int MaxPlayCount { get; private set; }
    public int RequiredMountTier { get; private set; }
    public int ResurrectionInvincibleTime { get; private set; }

    /// <summary>
    /// Unlike the settings above, PlayCount and PlayCountOfLastDate have public setters and can be
    /// changed by any caller.
    /// </summary>
    public int PlayCount { get; set; }
    public int PlayCountOfLastDate { get; set; }

    /// <summary>
    /// Holds BaseBuff objects, so any BaseBuff subtype, including ArenaWinnerBuff, can be stored;
    /// ClearBuffEndTime touches all of them.
    /// </summary>
    public List<BaseBuff> ArenaWinnerBuffList { get; private set; }
    public List<ArenaAvailableReward> ArenaAvailableRewardList { get; private set; }
    public List<OpenSchedule> OpenScheduleList { get; private set; }

    /// <summary>
    /// Needs both the Time and MainQuest flags; with ConditionsOfAdmission at its default zero,
    /// this is false.
    /// </summary>
    public bool IsEnterAdmitted {
        get {
            return (ConditionsOfAdmission & FlightMissionConditions.Time) != 0 && (ConditionsOfAdmission & FlightMissionConditions.MainQuest) != 0;
        }
    }

    /// <summary>
    /// Also needs EnterCount and Tier, e.g. the flags Time|MainQuest|EnterCount make
    /// IsEnterAdmitted true but this false.
    /// </summary>
    public bool IsRealEnterAdmitted {
        get {
            return (ConditionsOfAdmission & FlightMissionConditions.Time) != 0 &&
                    (ConditionsOfAdmission & FlightMissionConditions.MainQuest) != 0 &&
                     (ConditionsOfAdmission & FlightMissionConditions.EnterCount) != 0 &&
                     (ConditionsOfAdmission & FlightMissionConditions.Tier) != 0;
        }
    }

    /// <summary>
    /// Changed only by SetRemainingTime; it is 0 before the first call.
    /// </summary>
    public int RemainingTimeToNext { get; private set; }

    public FlightMissionConditions ConditionsOfAdmission { get; private set; }

    /// <summary>
    /// Resets EndTime to 0 on every winner buff while keeping each Value; an empty list leaves
    /// nothing to do.
    /// </summary>
    public void ClearBuffEndTime() {
        for(int i = 0; i < ArenaWinnerBuffList.Count; i++) {
            this.ArenaWinnerBuffList[i].SetEndTime(0f);
        }
    }

    /// <summary>
    /// Replaces the whole flag set.
    /// </summary>
    public void SetConditionsOfAdmission(FlightMissionConditions conditions) {
        ConditionsOfAdmission = conditions;
    }

    /// <summary>
    /// OR adds flags without touching those already present.
    /// </summary>
    public void AddConditionsOfAdmission(FlightMissionConditions conditions) {
        this.ConditionsOfAdmission |= conditions;
    }

    /// <summary>
    /// AND with the complement clears just these flags; absent ones stay absent.
    /// </summary>
    public void RemoveConditionsOfAdmission(FlightMissionConditions conditions) {
        ConditionsOfAdmission &= ~conditions;
    }

    public void SetRemainingTime(int time) {
        RemainingTimeToNext = time;
    }
}

/*! \class ArenaStatue
    \brief Arena statue data.
    
    AccountHeroId : account hero id
    BattlePower : battle power
    EquippedGears : equiped gears array
    HeroId : hero Id
    Id : unique id
    Level : level
    Name : name
*/
public class ArenaStatue {
    /// <summary>
    /// Copies every packet field; Level folds tradition in as hundreds, e.g. level 35 with
    /// tradition 2 gives 235.
    /// </summary>
    public ArenaStatue(PDArenaStatue arenaStatue) {
        this.AccountHeroId = arenaStatue.accountHeroId;
        this.BattlePower = arenaStatue.battlePower;
        // The gear array is assigned by reference, so the statue shares it with the packet.
        this.EquippedGears = arenaStatue.equippedGears;
        this.HeroId = arenaStatue.heroId;
        this.Id = arenaStatue.id;
        this.Level = arenaStatue.level + arenaStatue.tradition * 100;
        this.Name = arenaStatue.name;
        this.CostumeId = arenaStatue.costumeId;
        this.CostumeVisible = arenaStatue.costumeVisible;
        this.MountTier = arenaStatue.mountTier;
    }

    public int AccountHeroId { get; set; }

    public int BattlePower { get; set; }

    public PDArenaStatueEquippedGear[] EquippedGears { get; set; }

    public int HeroId { get; set; }

    public Guid Id { get; set; }

    public int Level { get; set; }

    public string Name { get; set; }

    public int CostumeId { get; set; }

    public bool CostumeVisible { get; set; }

    public int MountTier { get; set; }

    /// <summary>
    /// Repeats the constructor's assignments and overwrites Id as well, so the instance takes on
    /// the identity of whatever packet is passed.
    /// </summary>
    public void Update(PDArenaStatue arenaStatue) {
        this.AccountHeroId = arenaStatue.accountHeroId;
        this.BattlePower = arenaStatue.battlePower;
        this.EquippedGears = arenaStatue.equippedGears;
        this.HeroId = arenaStatue.heroId;
        this.Id = arenaStatue.id;
        this.Level = arenaStatue.level + arenaStatue.tradition * 100;
        this.Name = arenaStatue.name;
        this.CostumeId = arenaStatue.costumeId;
        this.CostumeVisible = arenaStatue.costumeVisible;
        this.MountTier = arenaStatue.mountTier;
    }
}

/*! \class ArenaWinnerBuff
    \brief Arena winner buff.
*/
public class ArenaWinnerBuff : BaseBuff {
    /// <summary>
    /// Adds nothing to BaseBuff; EndTime keeps the base default of 0.
    /// </summary>
    public ArenaWinnerBuff(int nAttrId, float fValue) : base(nAttrId, fValue) {

    }
}
