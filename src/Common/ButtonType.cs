namespace Common
{
	/// <summary>
	/// The click sounds of the shop buttons: a button, a tab.
	/// </summary>
	public enum ButtonType
	{
		Normal = 1,
		UTab = 2,
	}
}
