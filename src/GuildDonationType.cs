/// <summary>
/// The guild donation entries by their entry id.
/// </summary>
public enum GuildDonationType
{
	UN_OWN_GOLD = 1,
	WATER_OF_LIFE = 2,	// 생명의 물
}
