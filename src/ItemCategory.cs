/// <summary>
/// Item categories: an item id's thousands (3014 is in category 3).
/// </summary>
public enum ItemCategory
{
	Recipe = 6,
}
