namespace Amoeba.Service
{
	/// <summary>
	/// Item types by their item type id, as the gacha shop names them.
	/// </summary>
	public enum ItemType
	{
		Gear = ItemTypeEnum.HeroGear,
		Artifact = ItemTypeEnum.HeroAccessory,
		system_skillpoint_resetting = ItemTypeEnum.HeroSp,
	}
}
