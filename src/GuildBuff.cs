/*
 * Guild buff definition with a current Level that callers set. GuildBuffLevel and IsMaxLevel
 * search the level list, which starts empty and is filled by callers.
 */
using System.Collections.Generic;

public class GuildBuff
{
    public int BuffId { get; private set; }
    public string Name { get; private set; }
    public string NameKey { get; private set; }
    public int ConsumeGuildPoint { get; private set; }
    public bool IsGuildLevel { get; private set; }
    public List<GuildBuffLevel> GuildBuffLevelList { get; private set; }

    public int Level { get; set; }
    public GuildBuffLevel GuildBuffLevel
    {
        get
        {
            // Returns the list entry whose Level matches the current Level, or null when none
            // does, as with an empty list.
            return GuildBuffLevelList.Find(gb => gb.Level == Level);
        }
    }

    public bool IsMaxLevel
    {
        get
        {
            // True when no entry exists for Level + 1: with levels 1 to 5 in the list, Level 5
            // gives true and Level 4 gives false.
            return GuildBuffLevelList.Find(gb => gb.Level == Level + 1) == null ? true : false;
        }
    }

    public GuildBuff(int nBuffId, string sName, string sNameKey, int nConsumeGuildPoint, bool bIsGuildLevel)
    {
        BuffId = nBuffId;
        Name = sName;
        NameKey = sNameKey;

        Name = Config.instance.Dic[NameKey];

        ConsumeGuildPoint = nConsumeGuildPoint;
        IsGuildLevel = bIsGuildLevel;

        GuildBuffLevelList = new List<GuildBuffLevel>();
        
    }
}
