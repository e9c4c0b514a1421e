/// <summary>
/// Equipment slots.
/// </summary>
public enum EQUIP_SLOT
{
	HERO_WEAPON = EnGearSlot.Weapon,
}
