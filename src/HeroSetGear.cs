/// <summary>
/// Immutable record pairing a hero id and tier with a gear id, grade and enchant level, all fixed
/// by the constructor.
/// </summary>
public class HeroSetGear
{
    #region Properties
    public int HeroId { get; private set; }
    public int Tier { get; private set; }
    public int GearId { get; private set; }
    public int Grade { get; private set; }
    public int EnchantLevel { get; private set; }
    #endregion
    #region Constructors

    public HeroSetGear(int nHeroId, int nTier, int nGearId, int nGrade, int nEnchantLevel)
    {
        HeroId = nHeroId;
        Tier = nTier;
        GearId = nGearId;
        Grade = nGrade;
        EnchantLevel = nEnchantLevel;
    }

    #endregion
}
