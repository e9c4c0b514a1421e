/// <summary>
/// Kinds of continent (Continent.ContinentType); the first is the field.
/// </summary>
public enum ContinentType
{
	CONT1 = 1,
}
