/// <summary>
/// Equipment slots by the gear kind that goes in them.
/// </summary>
public enum GearTypeDesc
{
	Weapon = EnGearSlot.Weapon,
}
