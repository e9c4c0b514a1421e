/// <summary>
/// Reward amounts of a task entry for one Tradition value, covering experience, currencies, points
/// and three material types. All twelve ints are set once in the constructor, and nothing in the
/// class changes them afterwards.
/// </summary>
public class TaskTraditionReward
{
    public TaskTraditionReward(int nEntryId, int nTradition, int nExp, int nOwnGold, int nFamePoint, int nAchievePoint, int nTotalGoldPerCount, int nUnOwnDiaPerCount, int nOwnDia, int nBeadPowder, int nMagicPowder, int nStarEssence)
    {
        EntryId = nEntryId;
        Tradition = nTradition;
        Exp = nExp;
        OwnGold = nOwnGold;
        FamePoint = nFamePoint;
        AchievePoint = nAchievePoint;
        // The PerCount values are stored exactly as given; this class multiplies nothing by them.
        TotalGoldPerCount = nTotalGoldPerCount;
        UnOwnDiaPerCount = nUnOwnDiaPerCount;
        OwnDia = nOwnDia;
        BeadPowder = nBeadPowder;
        MagicPowder = nMagicPowder;
        StarEssence = nStarEssence;
    }

    public int EntryId { get; private set; }
    public int Tradition { get; private set; }
    public int Exp { get; private set; }
    public int OwnGold { get; private set; }
    public int FamePoint { get; private set; }
    public int AchievePoint { get; private set; }
    public int TotalGoldPerCount { get; private set; }
    public int UnOwnDiaPerCount { get; private set; }
    public int OwnDia { get; private set; }
    public int BeadPowder { get; private set; }
    public int MagicPowder { get; private set; }
    public int StarEssence { get; private set; }
}
