/// <summary>
/// Holds a stat id, hero id and attribute id with an integer value, all set once by the constructor
/// and read-only from outside it.
/// </summary>
public class StatWeightingFactor
{
    public StatWeightingFactor(int nStatId, int nHeroId, int nAttrId, int nValue)
    {
        StatId = nStatId;
        HeroId = nHeroId;
        AttrId = nAttrId;
        Value = nValue;
    }

    public int StatId { get; private set; }
    public int HeroId { get; private set; }
    public int AttrId { get; private set; }
    public int Value { get; private set; }
}
