/*
 * Holds one help entry: its type, the hero level and main quest it requires, an image name, and
 * localized title and description texts. The title and description passed in are not kept. The
 * constructor replaces each with the config dictionary text for its key, so the key arguments
 * decide what is shown. The display limit values for hero level and main quest are stored as
 * given. Every property is read-only after construction.
 */
using System;

public class HelpEntry
{
    public HelpEntry(
        int nEntryId,
        int nType,
        int nRequiredHeroLevel,
        int nRequiredMainQuestId,
        string sImageName,
        string sTitle,
        string sTitleKey,
        string sDescription,
        string sDescriptionKey,
        int nDisplayLimitHeroLevel,
        int nDisplayLimitMainQuestId)
    {
        EntryId = nEntryId;
        Type = nType;
        RequiredHeroLevel = nRequiredHeroLevel;
        RequiredMainQuestId = nRequiredMainQuestId;
        ImageName = sImageName;
        Title = sTitle;
        TitleKey = sTitleKey;
        // This overwrites the sTitle value set two lines above.
        Title = Config.instance.Dic[TitleKey];
        Description = sDescription;
        DescriptionKey = sDescriptionKey;
        // As with the title, the sDescription argument is replaced by the dictionary text for its
        // key.
        Description = Config.instance.Dic[DescriptionKey];
        DisplayLimitHeroLevel = nDisplayLimitHeroLevel;
        DisplayLimitMainQuestId = nDisplayLimitMainQuestId;
    }

    public int      EntryId                 { get; private set; }

    public int      Type                    { get; private set; }
    public int      RequiredHeroLevel       { get; private set; }
    public int      RequiredMainQuestId     { get; private set; }
    public string   ImageName               { get; private set; }
    public string   Title                   { get; private set; }
    public string   TitleKey                { get; private set; }
    public string   Description             { get; private set; }
    public string   DescriptionKey          { get; private set; }
    public int      DisplayLimitHeroLevel   { get; private set; }
    public int      DisplayLimitMainQuestId { get; private set; }
}
