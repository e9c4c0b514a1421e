/// <summary>
/// Rewards for a task entry tied to a main chapter: fixed Exp, OwnGold and OwnDia amounts plus the
/// TotalGoldPerCount and UnOwnDiaPerCount values. Every value is set once at construction.
/// </summary>
public class TaskMainChapterReward
{
    public TaskMainChapterReward(int nEntryId, int nMainChapterId, int nExp, int nOwnGold, int nOwnDia, int nTotalGoldPerCount, int nUnOwnDiaPerCount)
    {
        EntryId = nEntryId;
        MainChapterId = nMainChapterId;
        Exp = nExp;
        OwnGold = nOwnGold;
        OwnDia = nOwnDia;
        TotalGoldPerCount = nTotalGoldPerCount;
        UnOwnDiaPerCount = nUnOwnDiaPerCount;
    }

    public int EntryId { get; private set; }
    public int MainChapterId { get; private set; }
    public int Exp { get; private set; }
    public int OwnGold { get; private set; }
    public int OwnDia { get; private set; }
    public int TotalGoldPerCount { get; private set; }
    public int UnOwnDiaPerCount { get; private set; }
}
