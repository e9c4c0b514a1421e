/// <summary>
/// A clear grade of the sky dungeons: the time it asks for and its reward factors.
/// </summary>
public class SkyDungeonClearGrade
{
	public SkyDungeonClearGrade(int nClearGradeId, int nPlayTimeLimit, float fGoldRewardFactor, float fExpRewardFactor)
	{
		ClearGradeId = nClearGradeId;
		PlayTimeLimit = nPlayTimeLimit;
		GoldRewardFactor = fGoldRewardFactor;
		ExpRewardFactor = fExpRewardFactor;
	}

	public int ClearGradeId { get; private set; }
	public int PlayTimeLimit { get; private set; }
	public float GoldRewardFactor { get; private set; }
	public float ExpRewardFactor { get; private set; }
}
