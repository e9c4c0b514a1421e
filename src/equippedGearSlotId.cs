/// <summary>
/// Equipment slots of another hero's equipped gears.
/// </summary>
public enum equippedGearSlotId
{
	Weapon = EnGearSlot.Weapon,
}
