/// <summary>
/// State of a daily quest chapter: its completion flag, its reward ids and the current round.
/// </summary>
public class DailyQuest
{
	public DailyQuest(int nChapterId, bool bCompleted, int nRewardId, int nRewardItemGroupId)
	{
		this.ChapterId = nChapterId;
		this.Completed = bCompleted;
		this.RewardId = nRewardId;
		this.RewardItemGroupId = nRewardItemGroupId;
	}
	
	public int ChapterId { get; private set; }
	public bool Completed { get; set; }
	public int RewardId { get; private set; }
	public int RewardItemGroupId { get; private set; }
	/// <summary>
	/// Not set by the constructor, so it is null until assigned.
	/// </summary>
	public DailyQuestRound CurrentRound { get; set; }
}
