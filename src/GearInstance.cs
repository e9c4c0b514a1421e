/*
 * Holds one gear instance's grade, ownership, enchant, elemental and socket values, all fixed at
 * construction, plus an attribute list that starts out empty.
 */
using System.Collections.Generic;

/// <summary>
/// A gear a reward gives.
/// </summary>
public class GearInstance
{
	public GearInstance(int nGearInstanceId, int nGrade, bool bOwned, int nEnchantLevel, int nElemental, int nElementalLevel, int nSocketCount)
	{
		GearInstanceId = nGearInstanceId;
		Grade = nGrade;
		Owned = bOwned;
		EnchantLevel = nEnchantLevel;
		Elemental = nElemental;
		ElementalLevel = nElementalLevel;
		SocketCount = nSocketCount;
		GearInstanceAttrList = new List<GearInstanceAttr>();
	}

	public int GearInstanceId { get; private set; }
	public int Grade { get; private set; }
	public bool Owned { get; private set; }
	public int EnchantLevel { get; private set; }
	public int Elemental { get; private set; }
	public int ElementalLevel { get; private set; }
	public int SocketCount { get; private set; }
	public List<GearInstanceAttr> GearInstanceAttrList { get; private set; }
	/// <summary>
	/// RewardId is the only property with a public setter, so it is assigned after construction
	/// instead of being passed in.
	/// </summary>
	public int RewardId { get; set; }
}
