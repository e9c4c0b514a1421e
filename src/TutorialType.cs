/// <summary>
/// Six tutorial kinds; the values follow declaration order, starting at zero.
/// </summary>
public enum TutorialType
{
	VehicleEnchant,
	Gacha,
	Constellation,
	GearEnchant,
	GearCompose,
	ExchangeShop,
}
