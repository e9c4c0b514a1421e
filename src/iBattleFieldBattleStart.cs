/// <summary>
/// Parameterless hook that implementers use to start a battlefield battle.
/// </summary>
public interface iBattleFieldBattleStart
{
	void BattlefieldBattleStart();
}
