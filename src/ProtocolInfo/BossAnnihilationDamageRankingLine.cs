namespace ProtocolInfo
{
	/// <summary>
	/// Rows of the boss fight's damage ranking: DamageLine ranked rows, then the player's own row,
	/// the last of LastLine; the player's rank is looked up among the first RankLine heroes.
	/// </summary>
	public enum BossAnnihilationDamageRankingLine
	{
		DamageLine = 5,
		LastLine = 6,
		RankLine = 10,
	}
}
