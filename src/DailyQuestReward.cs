/// <summary>
/// The Exp given by a daily quest reward id.
/// </summary>
public class DailyQuestReward
{
	public DailyQuestReward(int nRewardId, int nExp)
	{
		this.RewardId = nRewardId;
		this.Exp = nExp;
	}
	
	public int RewardId { get; private set; }
	public int Exp { get; private set; }
}
