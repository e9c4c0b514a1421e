/// <summary>
/// What a grade set option gives.
/// </summary>
public class EquippedGearGradeSetBuff : BaseBuff
{
	public EquippedGearGradeSetBuff(int nSetId, int nAttrId, float fValue) : base(nAttrId, fValue, 0f)
	{
	}
}
