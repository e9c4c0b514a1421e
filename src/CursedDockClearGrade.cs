/// <summary>
/// One clear grade of the Cursed Dock, tying a remaining NPC HP rate to a reward rate.
/// </summary>
public class CursedDockClearGrade
{
	public CursedDockClearGrade(int nClearGradeId, int nNpcRemainHpRate, int nRewardRate)
	{
		this.ClearGradeId = nClearGradeId;
		this.NpcRemainHpRate = nNpcRemainHpRate;
		this.RewardRate = nRewardRate;
	}
	
	public int ClearGradeId { get; private set; }
	public int NpcRemainHpRate { get; private set; }
	public int RewardRate { get; private set; }
}
