/*
 * Groups AccountHeroAchieveEntry objects under an achieve master id, with a name taken from
 * Config.instance.Dic by NameKey.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchieveMaster {
    public AchieveMaster(int nAchieveMasterId, string sName, string sNameKey) {
        this.AchieveMasterId = nAchieveMasterId;
        this.NameKey = sNameKey;
        this.Name = Config.instance.Dic[NameKey];
        this.AccountHeroAchieveEntryList = new List<AccountHeroAchieveEntry>();
    }

    public int AchieveMasterId { get; private set; }

    public string Name { get; private set; }

    public string NameKey { get; private set; }

    public List<AccountHeroAchieveEntry> AccountHeroAchieveEntryList { get; private set; }

    public AccountHeroAchieveEntry GetAccountHeroAchieveEntry(int nEntryId) {
        // Returns the first entry whose AchieveEntryId matches, or the default value when none
        // does.
        return AccountHeroAchieveEntryList.Find(a => a.AchieveEntryId == nEntryId);
    }
}
