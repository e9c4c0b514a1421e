/// <summary>
/// Equipment slots by the names the gear screens use. The paired slots follow EnGearSlot: the
/// earrings (2 and 3) and the rings (4 and 5); a two-handed weapon also fills the slot after it.
/// </summary>
public enum EquipmentSlotType
{
	Shield = EnGearSlot.EarringL,
	Weapon1 = EnGearSlot.EarringL,
	Ring2 = EnGearSlot.EarringR,
	Necklace2 = EnGearSlot.RingL,
	Armor1 = EnGearSlot.RingL,
	Ring4 = EnGearSlot.RingR,
	Weapon = EnGearSlot.Weapon,
	Cubality = 12,
}
