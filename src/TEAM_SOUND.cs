/// <summary>
/// Click sounds of the pet popup: a button, a toggle.
/// </summary>
public static class TEAM_SOUND
{
	public const int BUTTON = 1;
	public const int TOGGLE = 2;
}
