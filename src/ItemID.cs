/// <summary>
/// Item ids the guild screens name directly.
/// </summary>
public enum ItemID
{
	VALUABLE_WATER_OF_LIFE = 14001,	// 생명의 물
}
