namespace Define
{
	/// <summary>
	/// Pages of the training popup (its menu toggles).
	/// </summary>
	public enum eSortMenuType
	{
		FIELD_OF_HONOR = 7,	// 명예의 전당
	}
}
