/// <summary>
/// Displays of the exchange shop.
/// </summary>
public enum TabState
{
	Search = 0,
	Inventory = 1,
}
