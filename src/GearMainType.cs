/// <summary>
/// Gear types by group; the weapons and the shield come before the armor.
/// </summary>
public enum GearMainType
{
	Armor_Upper = EnGearType.Helmet,
}
