/// <summary>
/// A gear in one of the hero's equipment slots.
/// </summary>
public class EquippedHeroGear
{
	public int SlotId { get; set; }
	public HeroGear HeroGear { get; set; }
}
