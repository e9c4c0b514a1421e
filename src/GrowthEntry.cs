/// <summary>
/// Growth entry with an id and a description. The constructor takes both the description text and
/// its key, but keeps the text found under the key in Config.instance.Dic.
/// </summary>
public class GrowthEntry
{
    public int EntryId { get; private set; }
    public string Description { get; private set; }
    public string DescriptionKey { get; private set; }
    public int RequiredHeroLevel { get; private set; }
    public int EquippedGearEnchantLevelAverageMax { get; private set; }
    public int EquippedGearElementalLevelMax { get; private set; }
    public int EquippedGearRuneGradeMax { get; private set; }
    public int VipLevel { get; private set; }
    public int FameId { get; private set; }
    public int AchieveId { get; private set; }
    public int HeroSkillLevelAverage { get; private set; }
    public int Tradition { get; private set; }
	public int EquippedGearTierAverageMax {get; private set;}

    /// <summary>
    /// Only the id and the description are assigned here; the other properties keep their default
    /// values, since their private setters are not called elsewhere in the class.
    /// </summary>
    public GrowthEntry(int nEntryId, string sDescription, string sDescriptionKey)
    {
        EntryId = nEntryId;
        Description = sDescription;
        DescriptionKey = sDescriptionKey;

        Description = Config.instance.Dic[sDescriptionKey];
    }
}
