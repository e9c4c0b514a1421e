/// <summary>
/// Pages of the VIP popup.
/// </summary>
public static class UIPopupVIPMenu
{
	public static class EVIPMENU
	{
		public const int MENU_VIP_BENEFIT = 0;
	}
}
