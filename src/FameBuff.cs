/// <summary>
/// What a title gives.
/// </summary>
public class FameBuff : BaseBuff
{
	public FameBuff(int nFameId, int nAttrId, float fValue) : base(nAttrId, fValue, 0f)
	{
	}
}
