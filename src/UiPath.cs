/// <summary>
/// Popups by where they open; the numbers are GameUI's popup codes.
/// </summary>
public static class UiPath
{
	public static class GameTopLeftPopUp
	{
		public enum EnPopupid
		{
			Quest = 800,
		}
	}
}
