/// <summary>
/// The constellations by their id.
/// </summary>
public static class ProtoTypes
{
	public enum ConstellationType
	{
		Knight = 1,
		Fighter = 2,
		Hunter = 3,
		Cleric = 4,
		Wizard = 5,
		Warlock = 6,
	}
}
