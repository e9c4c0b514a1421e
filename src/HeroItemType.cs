/// <summary>
/// Item ids the gacha tips check.
/// </summary>
public enum HeroItemType
{
	FreeMonsterGachaScroll = 21001,
}
