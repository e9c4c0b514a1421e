/// <summary>
/// Two monster states; None is zero, so a fresh value starts there.
/// </summary>
public enum GoldDungeonMonsterState
{
	None = 0,
	Move,
}
