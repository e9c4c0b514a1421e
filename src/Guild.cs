/*
 * Guild data plus structs that copy guild packet data for listings, join applications and activity
 * logs. Guild is a mutable set of properties, filled either all at once by its long constructor or
 * starting from just an id; both constructors create an empty member list. GuildCard,
 * GuildApplication and GuildActiveLog each copy fields one to one from a ClientCommon.PacketData
 * object, and GuildCard turns the packet id into a string. GetGradeName maps a member grade number
 * to display text.
 */
using System;
using System.Collections.Generic;

public class Guild
{
    public string GuildId { get; set; }
    public string Name { get; set; }
    public int Level { get; set; }
    public int MasterId { get; set; }
    public string MasterName { get; set; }
    public int MemberCount { get; set; }
    public long BattlePower { get; set; }
    public long Gold { get; set; }
    public int Water { get; set; }
    public int GuildPoint { get; set; }
    public string Message { get; set; }
    /// <summary>
    /// A public field rather than a property, so callers can replace the list as well as change its
    /// contents; both constructors start it empty.
    /// </summary>
    public List<GuildMember> GuildMemberList;
    public int GuildMemberGrade { get; set; }
    public bool GuildAutoJoin { get; set; }
    public bool IsDisbanding { get; set; }
    public float DisbandRemainingTime { get; set; }

    /// <summary>
    /// Grades 1, 2 and 3 each map to their own dictionary text; any other value, including 0,
    /// returns string.Empty.
    /// </summary>
    public static string GetGradeName(int nGrade)
    {
        string sName = string.Empty;

        switch (nGrade)
        {
            case 1:
                sName = Config.instance.Dic["A27_BTN_038"];
                break;
            case 2:
                sName = Config.instance.Dic["A27_BTN_039"];
                break;
            case 3:
                sName = Config.instance.Dic["A27_BTN_040"];
                break;
        }

        return sName;
    }

    /// <summary>
    /// Builds a guild with every field supplied by the caller.
    /// </summary>
    public Guild(string guildId, string name, int level, int masterId, string masterName, int memberCount, long battlePower, long gold, int water, int guildPoint, string notice, int guildMemberGrade)
    {
        GuildId = guildId;
        Name = name;
        Level = level;
        MasterId = masterId;
        MasterName = masterName;
        MemberCount = memberCount;
        BattlePower = battlePower;
        Gold = gold;
        Water = water;
        GuildPoint = guildPoint;
        // The notice argument is stored as Message; there is no separate notice property.
        Message = notice;
        // GuildAutoJoin, IsDisbanding and DisbandRemainingTime are not parameters and stay false
        // or zero until set.
        GuildMemberGrade = guildMemberGrade;

        GuildMemberList = new List<GuildMember>();
    }

    /// <summary>
    /// Builds a guild that knows only its id: every other property keeps its default (null strings,
    /// zero numbers, false flags) until callers set it.
    /// </summary>
    public Guild(string guildId)
    {
        GuildId = guildId;

        GuildMemberList = new List<GuildMember>();
    }
}

public struct GuildCard
{
    public string GuildId;
    public string Name;
    public string MasterName;
    public int MasterId;
    public int Level;
    public int MemberCount;
    public long BattlePower;

    public GuildCard(ClientCommon.PacketData.PDGuild pdGuild)
    {
        // The packet id is converted with ToString, so GuildCard and Guild both carry the id as a
        // string.
        GuildId = pdGuild.id.ToString();
        Name = pdGuild.name;
        MasterName = pdGuild.masterName;
        MasterId = pdGuild.masterId;
        Level = pdGuild.level;
        BattlePower = pdGuild.battlePower;
        MemberCount = pdGuild.memberCount;
    }
}

public struct GuildApplication
{
    public int AccountHeroId;
    public int CharacterId;
    public string Name;
    public int Level;
    public int Tradition;

    public GuildApplication(ClientCommon.PacketData.PDGuildApplyUser pdGuildApplyUser)
    {
        AccountHeroId = pdGuildApplyUser.accountHeroId;
        // The packet's heroId is stored as CharacterId, next to accountHeroId, which is stored as
        // AccountHeroId.
        CharacterId = pdGuildApplyUser.heroId;
        Level = pdGuildApplyUser.level;
        Tradition = pdGuildApplyUser.tradition;
        Name = pdGuildApplyUser.name;
    }
}

public struct GuildActiveLog
{
    public string HeroName;
    public string RegTime;
    public int Type;
    public int Damage;
    public int DonationCount;
    public int DungeonId;
    public int MemberNewGrade;
    public int MemberOldGrade;
    public int UnOwnGold;
    public int WaterOfLife;

    public GuildActiveLog(ClientCommon.PacketData.PDGuildActiveLog pdGuildActiveLog)
    {
        HeroName = pdGuildActiveLog.accountHeroName;
        // The registration time is kept as the string the packet supplies, without parsing.
        RegTime = pdGuildActiveLog.regTime;
        Type = pdGuildActiveLog.type;
        Damage = pdGuildActiveLog.damage;
        DonationCount = pdGuildActiveLog.donationCount;
        DungeonId = pdGuildActiveLog.dungeonId;
        MemberNewGrade = pdGuildActiveLog.newMemberGrade;
        MemberOldGrade = pdGuildActiveLog.oldMemberGrade;
        UnOwnGold = pdGuildActiveLog.unOwnGold;
        WaterOfLife = pdGuildActiveLog.waterOfLife;
    }
}
