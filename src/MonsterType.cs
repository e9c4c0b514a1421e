/// <summary>
/// Kinds of monster object; 1 is the default.
/// </summary>
public static class MonsterType
{
	public const int BOSS = 2;
}
