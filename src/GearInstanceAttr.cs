/// <summary>
/// An attribute of a gear reward.
/// </summary>
public class GearInstanceAttr
{
	public GearInstanceAttr(int nType, int nAttrId, float fValue)
	{
		Type = nType;
		AttrId = nAttrId;
		Value = fValue;
	}

	public int Type { get; private set; }
	public int AttrId { get; private set; }
	public float Value { get; private set; }
}
