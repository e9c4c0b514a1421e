/// <summary>
/// Click sounds by screen: 1 is the button sound.
/// </summary>
public static class AudioList
{
	public static class UI
	{
		public const int UI_ENHANCE_POPUP_CLICK_OPT = 1;
	}
}
