/// <summary>
/// Menus by their menu activation number.
/// </summary>
public enum GameMenu
{
	TIME_LIMITED_COIN = 46,
}
