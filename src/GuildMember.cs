/*
 * Holds one guild member's data, built either from separate values or from a PDGuildMember packet.
 * Most values are fixed after construction; only LogoutTime can be set directly, and Grade changes
 * through SetGrade. LogoutTimeName turns the logout time into a text from the config dictionary by
 * comparing its date with the current server date. TotalLevel folds Tradition and Level into one
 * number.
 */
using System;
using ClientCommon.PacketData;
using Object = System.Object;


public class GuildMember
{
    public GuildMember(int accountHeroId,
       int battlePower,
       int characterId,
       int level,
       int tradition,
       int grade,
       string name,
       DateTime logoutTime)
    {
        AccountHeroId   = accountHeroId;
        BattlePower = battlePower;
        CharacterId = characterId;
        Level       = level; 
        Tradition   = tradition;
        Grade       = grade;
        Name        = name;
        LogoutTime  = logoutTime;
    }

    /// <summary>
    /// The packet's heroId becomes CharacterId and guildMemberGrade becomes Grade; every other
    /// field keeps its name.
    /// </summary>
    public GuildMember(PDGuildMember guildMember)
    {
        AccountHeroId = guildMember.accountHeroId;
        BattlePower  = guildMember.battlePower;
        CharacterId  = guildMember.heroId;
        Level        = guildMember.level; 
        Tradition    = guildMember.tradition;
        Grade        = guildMember.guildMemberGrade;
        Name         = guildMember.name;
        LogoutTime   = guildMember.logoutTime;
    }

    public int      AccountHeroId { get; private set; }
    public int      BattlePower { get; private set; }
    public int      CharacterId { get; private set; }
    public int      Level       { get; private set; }
    public int      Tradition   { get; private set; }
    public int      Grade       { get; private set; }
    public string   Name        { get; private set; }
    public DateTime LogoutTime  { get; set; }

    public string LogoutTimeName
    {
        get
        {
            // DateTime.MinValue gets its own text before any date comparison is made.
            if (LogoutTime == DateTime.MinValue)
            {
                return Config.instance.Dic["A27_TXT_077"];
            }
            // Only calendar dates are compared, so any logout time on the server's current day
            // gives the same text.
            if (LogoutTime.Date == Config.instance.GameConfig.GetCurrentServerTime().Date)
            {
                return Config.instance.Dic["A27_TXT_078"];
            }
            // The gap is counted in whole days between dates. For example, a logout three dates
            // ago gives 3, which is formatted into the text; a gap of 100 or more falls through to
            // the last text.
            if ((Config.instance.GameConfig.GetCurrentServerTime().Date - LogoutTime.Date).TotalDays < 100)
            {
                return string.Format(Config.instance.Dic["A27_TXT_079"],(Config.instance.GameConfig.GetCurrentServerTime().Date - LogoutTime.Date).TotalDays);
            }
            return Config.instance.Dic["A27_TXT_080"];
        }
    }

    public int TotalLevel { get
                            {
                                // Example: Tradition 2 and Level 35 give 235.
                                return Tradition*100 + Level;
                            }
                           }

    public void SetGrade(int nGrade)
    {
        Grade = nGrade;
    }
}
