/*
 * Holds a chapter's localized name, description and buff name, its main quest count, a completed
 * count and its per-attribute chapter buffs. GetBuffValue looks up a buff by attribute id.
 */
using System.Collections.Generic;

public class Chapter
{
    public List<ChapterBuff> ChapterBuffList;
    public Chapter(int nChapterId, string sName, string sNameKey, string sDescription, string sDescriptionKey, int nMainQuestCount, string sBuffName, string sBuffNameKey)
    {
        ChapterId = nChapterId;
        // Name, Description and BuffName are looked up in the Config dictionary by key, and the
        // sName and sDescription arguments are not used.
        Name = Config.instance.Dic[sNameKey];
        Description = Config.instance.Dic[sDescriptionKey];
        MainQuestCount = nMainQuestCount;
        BuffNameKey = sBuffNameKey;
        BuffName = Config.instance.Dic[sBuffNameKey];
        ChapterBuffList = new List<ChapterBuff>();
        CompletedCount = 0;
    }

    public int ChapterId { get; private set; }

    public string Name { get; private set; }

    public string NameKey { get; private set; }

    public string Description { get; private set; }

    public string DescriptionKey { get; private set; }

    public int MainQuestCount { get; private set; }

    public string BuffName { get; private set; }

	public string BuffNameKey { get; private set; }

    public int CompletedCount { get; set; }

    /// <summary>
    /// Returns the Value of the first ChapterBuff whose AttrId matches, or 0f when none does, so an
    /// attribute with no buff reads as zero.
    /// </summary>
    public float GetBuffValue(int nAttrId)
    {
        float fValue = 0f;
        ChapterBuff find = ChapterBuffList.Find(a => a.AttrId == nAttrId);
        if (find != null)
        {
            fValue = find.Value;
        }
        return fValue;
    }
}
