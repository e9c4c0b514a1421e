/// <summary>
/// The Exp and StarEssense given by a daily quest round reward id.
/// </summary>
public class DailyQuestRoundReward
{
	public DailyQuestRoundReward(int nRewardId, int nExp, int nStarEssense)
	{
		this.RewardId = nRewardId;
		this.Exp = nExp;
		this.StarEssense = nStarEssense;
	}
	
	public int RewardId { get; private set; }
	public int Exp { get; private set; }
	public int StarEssense { get; private set; }
}
