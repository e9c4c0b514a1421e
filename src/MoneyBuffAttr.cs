/// <summary>
/// A BaseBuff entry for one attribute of a money buff, tagged with the buff id it belongs to and
/// passing 0.0f as the third base value.
/// </summary>
public class MoneyBuffAttr : BaseBuff
{
	public MoneyBuffAttr(int nBuffId, int nAttrId, float fVal) : base(nAttrId, fVal, 0.0f)
	{
		BuffId = nBuffId;
	}

	public int BuffId { get; private set; }
}
