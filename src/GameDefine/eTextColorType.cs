namespace GameDefine
{
	/// <summary>
	/// Text colours by their colour number.
	/// </summary>
	public enum eTextColorType
	{
		DarkGreen = 6,
		DarkRed = 8,
	}
}
