/// <summary>
/// A hidden boss of the fallen city and the kills that call it.
/// </summary>
public class FallenCityHiddenBossMonster
{
	public FallenCityHiddenBossMonster(int nArrangeId, int nMonsterId, int nRequiredMonsterId, int nRequiredMonsterCount)
	{
		MonsterId = nMonsterId;
		RequiredMonsterId = nRequiredMonsterId;
		RequiredMonsterCount = nRequiredMonsterCount;
	}

	public int MonsterId { get; private set; }
	public int RequiredMonsterId { get; private set; }
	public int RequiredMonsterCount { get; private set; }
}
