/// <summary>
/// Immutable record of one transcend recipe row: the grade it applies to, its gold cost, two
/// materials each given as an item id with a count, and a success rate. All values are fixed by the
/// constructor and read through getters only.
/// </summary>
public class GearTranscendRecipe
{
    public int Grade { get; private set; }
    public int Gold { get; private set; }
    public int ShineOrichalcumId { get; private set; }
    public int ShineOrichalcumCount { get; private set; }
    public int JewelId { get; private set; }
    public int JewelCount { get; private set; }
    public int SuccessRate { get; private set; }

    public GearTranscendRecipe(int nGrade, int nGold, int nShineOrichalcumId, int nShineOrichalcumCount, int nJewelId, int nJewelCount, int nSuccessRate)
    {
        Grade = nGrade;
        Gold = nGold;
        ShineOrichalcumId = nShineOrichalcumId;
        ShineOrichalcumCount = nShineOrichalcumCount;
        JewelId = nJewelId;
        JewelCount = nJewelCount;
        SuccessRate = nSuccessRate;
    }
}
