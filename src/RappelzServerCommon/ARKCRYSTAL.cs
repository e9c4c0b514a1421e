namespace RappelzServerCommon
{
	/// <summary>
	/// The inventories the exchange shop sells from.
	/// </summary>
	public enum ARKCRYSTAL
	{
		ItemList = 0,
		PetList = 1,
	}
}
