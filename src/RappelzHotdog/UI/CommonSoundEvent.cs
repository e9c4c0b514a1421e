namespace RappelzHotdog.UI
{
	/// <summary>
	/// Click sounds of the exchange shop: a button, a tab.
	/// </summary>
	public static class CommonSoundEvent
	{
		public const int Click = (int)Common.ButtonType.Normal;
		public const int Switch = (int)Common.ButtonType.UTab;
	}
}
