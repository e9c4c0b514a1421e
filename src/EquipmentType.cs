/// <summary>
/// Gear types: a gear id's thousands.
/// </summary>
public enum EquipmentType
{
	Shield = EnGearType.Shield,
}
