/// <summary>
/// Holds one level of a costume with its material and disassemble counts and the attributes that
/// level grants, kept in CostumeLevelAttrList, which starts empty.
/// </summary>
public class CostumeLevel
{
	public CostumeLevel(int nCostumeId, int nLevel, int nMaterialItemCount, int nDisassembleItemCount)
	{
		this.CostumeId = nCostumeId;
		this.Level = nLevel;
		this.MaterialItemCount = nMaterialItemCount;
		this.DisassembleItemCount = nDisassembleItemCount;
		this.CostumeLevelAttrList = new System.Collections.Generic.List<CostumeLevelAttr>();
	}
	
	public int CostumeId { get; private set; }
	public int Level { get; private set; }
	public int MaterialItemCount { get; private set; }
	public int DisassembleItemCount { get; private set; }
	public System.Collections.Generic.List<CostumeLevelAttr> CostumeLevelAttrList { get; private set; }
	
	/// <summary>
	/// Returns the value of the first attribute whose AttrId matches, or 0 when the level has none
	/// with that id, so a missing attribute reads as zero.
	/// </summary>
	public float GetAttributeValue(int nAttrId)
	{
		CostumeLevelAttr costumeLevelAttr = this.CostumeLevelAttrList.Find((CostumeLevelAttr attr) => {
			return attr.AttrId == nAttrId;
		});
		
		if (costumeLevelAttr == null)
			return 0;
		
		return costumeLevelAttr.Value;
	}
}
