/// <summary>
/// Click sounds of the reinforce popup: 2 is the toggle sound the tabs play.
/// </summary>
public static class PopupSoundKind
{
	public const int TAB_TOUCH = 2;
}
