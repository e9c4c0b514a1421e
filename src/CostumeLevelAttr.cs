/// <summary>
/// One attribute value granted by a costume at a given level, keyed by costume id, level and
/// attribute id.
/// </summary>
public class CostumeLevelAttr
{
	public CostumeLevelAttr(int nCostumeId, int nLevel, int nAttrId, float fValue)
	{
		this.CostumeId = nCostumeId;
		this.Level = nLevel;
		this.AttrId = nAttrId;
		this.Value = fValue;
	}
	
	public int CostumeId { get; private set; }
	public int Level { get; private set; }
	public int AttrId { get; private set; }
	public float Value { get; private set; }
}
