/// <summary>
/// Receives an untyped event body for a battlefield death; implementers must cast it.
/// </summary>
public interface iBattleFieldDead
{
	void DeadBattleField(object eventBody);
}
