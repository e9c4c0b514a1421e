/// <summary>
/// What an enchant set option gives.
/// </summary>
public class EquippedGearEnchantSetBuff : BaseBuff
{
	public EquippedGearEnchantSetBuff(int nSetId, int nAttrId, float fValue) : base(nAttrId, fValue, 0f)
	{
	}
}
