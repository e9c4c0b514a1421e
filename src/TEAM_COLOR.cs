/// <summary>
/// Text colours of the pet popup by their colour number.
/// </summary>
public static class TEAM_COLOR
{
	public const int RED = 8;
}
