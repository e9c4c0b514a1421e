/// <summary>
/// One round of a daily quest: which monster and how many to kill, the kills so far, the round's
/// reward ids and its star grade.
/// </summary>
public class DailyQuestRound
{
	public DailyQuestRound(int nNo, int nMonsterId, int nMonsterCount, int nMonsterKillCount, int nRewardId, int nRewardItemGroupId, int nStarGrade, bool bIsStarGradeUp)
	{
		this.No = nNo;
		this.MonsterId = nMonsterId;
		this.MonsterCount = nMonsterCount;
		this.MonsterKillCount = nMonsterKillCount;
		this.RewardId = nRewardId;
		this.RewardItemGroupId = nRewardItemGroupId;
		this.StarGrade = nStarGrade;
		this.IsStarGradeUp = bIsStarGradeUp;
	}
	
	public int No { get; private set; }
	public int MonsterId { get; private set; }
	public int MonsterCount { get; private set; }
	/// <summary>
	/// Kill progress toward MonsterCount; it and IsStarGradeUp are the only values that can change
	/// after construction.
	/// </summary>
	public int MonsterKillCount { get; set; }
	public int RewardId { get; private set; }
	public int RewardItemGroupId { get; private set; }
	public int StarGrade { get; private set; }
	public bool IsStarGradeUp { get; set; }
}
