/// <summary>
/// One round of a suppression quest: a monster id, its count, a kill count and a reward id. Only
/// MonsterKillCount can change after construction.
/// </summary>
public class SuppressionQuestRound
{
    public SuppressionQuestRound(int nNo, int nMonsterId, int nMonsterCount, int nMonsterKillCount, int nRewardId)
    {
        No = nNo;
        MonsterId = nMonsterId;
        MonsterCount = nMonsterCount;
        MonsterKillCount = nMonsterKillCount;
        RewardId = nRewardId;
    }

    public int No { get; private set; }
    public int MonsterId { get; private set; }
    public int MonsterCount { get; private set; }
    public int MonsterKillCount { get; set; }
    public int RewardId { get; private set; }
}
