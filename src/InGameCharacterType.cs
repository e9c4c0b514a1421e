/// <summary>
/// Kinds of continent monster (ContinentMonster.Type); 1 are the field monsters the map shows.
/// </summary>
public enum InGameCharacterType
{
	MONSTER = 1,
}
