/// <summary>
/// Click sounds of the exchange shop: a menu button, a toggle.
/// </summary>
public enum SoundIndex
{
	MENU = 1,
	TOGGLE = 2,
}
