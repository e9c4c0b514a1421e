/// <summary>
/// A round reward keyed by RewardId, holding OwnDia and Exp amounts that are fixed at construction.
/// </summary>
public class SuppressionQuestRoundReward
{
    public SuppressionQuestRoundReward(int nRewardId, int nOwnDia, int nExp)
    {
        RewardId = nRewardId;
        OwnDia = nOwnDia;
        Exp = nExp;
    }

    public int RewardId { get; private set; }
    public int OwnDia { get; private set; }
    public int Exp { get; private set; }
}
