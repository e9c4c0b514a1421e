/// <summary>
/// Equipment slots by the item class that goes in them; slot 12 takes no upgrade arrow.
/// </summary>
public enum ItemClass
{
	Left_Hand = 12,
}
