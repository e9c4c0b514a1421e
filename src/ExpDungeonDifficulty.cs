/*
 * Holds one tradition's row of an experience dungeon: its experience, recommended power, the
 * rewards that can be picked, and the best play time recorded. BestPlayTime stays 0 until
 * SetBestPlayTime replaces it.
 */
using System.Collections.Generic;

/// <summary>
/// The experience dungeon at a tradition: its experience and recommended power.
/// </summary>
public class ExpDungeonDifficulty
{
	public ExpDungeonDifficulty(int nExpDungeonId, int nTradition, int nExp, int nRecommandPower)
	{
		Tradition = nTradition;
		Exp = nExp;
		RecommandPower = nRecommandPower;
		ExpDungeonAvailableRewardList = new List<ExpDungeonAvailableReward>();
	}

	public int Tradition { get; private set; }
	public int Exp { get; private set; }
	public int RecommandPower { get; private set; }
	public List<ExpDungeonAvailableReward> ExpDungeonAvailableRewardList { get; private set; }
	public float BestPlayTime { get; private set; }

	public void SetBestPlayTime(float fBestPlayTime)
	{
		BestPlayTime = fBestPlayTime;
	}
}
