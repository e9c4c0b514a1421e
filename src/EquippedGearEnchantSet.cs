using System.Collections.Generic;

/// <summary>
/// An enchant set option: it holds when Count equipped gears reach EnchantLevel.
/// </summary>
public class EquippedGearEnchantSet
{
	public EquippedGearEnchantSet(int nSetId, int nEnchantLevel, int nCount)
	{
		SetId = nSetId;
		EnchantLevel = nEnchantLevel;
		Count = nCount;
		EquippedGearEnchantSetBuffList = new List<EquippedGearEnchantSetBuff>();
	}

	public int SetId { get; private set; }
	public int EnchantLevel { get; private set; }
	public int Count { get; private set; }
	public List<EquippedGearEnchantSetBuff> EquippedGearEnchantSetBuffList { get; private set; }
}
