using System;
using UnityEngine;
using ClientCommon.PacketData;

/*! \class BattleFieldMember
    \brief Battle field member data.
    
    AccountHeroId : account hero id
    Name : hero name
    TeamNo : team number
    KillCount : kill count
    Point : point
    PointUpdateTime : update time
*/
public class BattleFieldMember {
    /// <summary>
    /// Team battlefield member; Guid and TeamName stay unset.
    /// </summary>
    public BattleFieldMember(PDTeamBattlefieldMember teamBattleMember) {
        this.AccountHeroId = teamBattleMember.id;
        this.Name = teamBattleMember.name;
        this.TeamNo = teamBattleMember.teamNo;
        this.KillCount = teamBattleMember.killCount;
        this.Point = teamBattleMember.point;
        this.PointUpdateTime = teamBattleMember.pointUpdateTime;
    }

    /// <summary>
    /// Guild battlefield member; TeamNo stays 0, and the camp id is kept in Guid.
    /// </summary>
    public BattleFieldMember(PDGuildBattlefieldMember guildBattleMember, string sTeamName) {
        this.AccountHeroId = guildBattleMember.id;
        this.Name = guildBattleMember.name;
        this.Guid = guildBattleMember.campId;
        this.KillCount = guildBattleMember.killCount;
        this.Point = guildBattleMember.point;
        this.PointUpdateTime = guildBattleMember.pointUpdateTime;

        this.Guid = guildBattleMember.campId;
        this.TeamName = sTeamName;
    }

    public int AccountHeroId { get; set; }

    public string Name { get; set; }

    public int TeamNo { get; set; }

    public int KillCount { get; set; }

    public int Point { get; set; }

    public DateTimeOffset PointUpdateTime { get; set; }

    public Guid Guid { get; set; }

    public string TeamName { get; set; }
   

    /// <summary>
    /// Takes totals from the server, not increments.
    /// </summary>
    public void UpdateBattleFieldMember(int nKillCount, int nPoint, DateTimeOffset dateTimeOffset) {
        this.KillCount = nKillCount;
        this.Point = nPoint;
        this.PointUpdateTime = dateTimeOffset;
    }
}

/*! \class TeamBattleFieldResult
    \brief Team battle field result data.
    
    TeamTotalPoint : team total point
    Point : current point
    MyRanking : my ranking
    RewardExp : reward exp
    RewardAchievePoint : reward achieve point
    MagicPowder : reward magic powder
    WonTeamName : won team name
*/
public class TeamBattleFieldResult {
    public TeamBattleFieldResult(int nTeamTotalPoint, int nPoint, int nMyRanking, long nRewardExp, int nRewardAchievePoint, long nMagicPowder, string sWonTeamName) {
        this.TeamTotalPoint = nTeamTotalPoint;
        this.Point = nPoint;
        this.MyRanking = nMyRanking;
        this.RewardExp = nRewardExp;
        this.RewardAchievePoint = nRewardAchievePoint;
        this.MagicPowder = nMagicPowder;
        this.WonTeamName = sWonTeamName;
    }

    public int TeamTotalPoint { get; set; }

    public int Point { get; set; }

    public int MyRanking { get; set; }

    public long RewardExp { get; set; }

    public int RewardAchievePoint { get; set; }

    public long MagicPowder { get; set; }

    public string WonTeamName { get; set; }
}

/*! \class BattleFieldResult
    \brief Battle field result data.
    
    TeamTotalPoin : team total point
    Point : current point
    MyRanking : my ranking
    RewardExp : reward exp
    RewardHonorPoint : reward honor point
    MagicPowder : reward magic powder
    WonTeamName : won team name
*/
public class BattleFieldResult {
    public BattleFieldResult(int nTeamTotalPoint, int nPoint, int nMyRanking, long nRewardExp, int nRewardHonorPoint, long nMagicPowder, string sWonTeamName) {
        this.TeamTotalPoint = nTeamTotalPoint;
        this.Point = nPoint;
        this.MyRanking = nMyRanking;
        this.RewardExp = nRewardExp;
        this.RewardHonorPoint = nRewardHonorPoint;
        this.MagicPowder = nMagicPowder;
        this.WonTeamName = sWonTeamName;
    }

    /// <summary>
    /// For results without a team total; TeamTotalPoint stays 0.
    /// </summary>
    public BattleFieldResult(int nPoint, int nMyRanking, long nRewardExp, int nRewardHonorPoint, long nMagicPowder, string sWonTeamName) {
        this.Point = nPoint;
        this.MyRanking = nMyRanking;
        this.RewardExp = nRewardExp;
        this.RewardHonorPoint = nRewardHonorPoint;
        this.MagicPowder = nMagicPowder;
        this.WonTeamName = sWonTeamName;
    }

    public int TeamTotalPoint { get; set; }

    public int Point { get; set; }

    public int MyRanking { get; set; }

    public long RewardExp { get; set; }

    public int RewardHonorPoint { get; set; }

    public long MagicPowder { get; set; }

    public string WonTeamName { get; set; }
}
