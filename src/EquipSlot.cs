/// <summary>
/// The two hand slots by side: a two-handed weapon sits in LEFTHAND and keeps RIGHTHAND empty.
/// </summary>
public enum EquipSlot
{
	LEFTHAND = EnGearSlot.Weapon,
	RIGHTHAND = EnGearSlot.Shield,
}
