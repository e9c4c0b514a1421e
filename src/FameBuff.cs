/// <summary>
/// What a title gives.
/// </summary>
public class FameBuff : BaseBuff
{
	public FameBuff(int nFameId, int nAttrId, float fValue) : base(nAttrId, fValue, 0f)
	{
		FameId = nFameId;
	}

	public int FameId { get; private set; }
}
