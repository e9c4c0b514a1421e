/// <summary>
/// The guild donation entries by their entry id.
/// </summary>
public enum GuildDonationType
{
	WATER_OF_LIFE = 1,	// 생명의 물
	UN_OWN_GOLD = 2,
}
