/// <summary>
/// A rune, the attribute it raises and its material.
/// </summary>
public class GearRune
{
	public GearRune(int nRuneId, int nAttrId, int nMaterialItemId)
	{
		RuneId = nRuneId;
		AttrId = nAttrId;
		MaterialItemId = nMaterialItemId;
	}

	public int RuneId { get; private set; }
	public int AttrId { get; private set; }
	public int MaterialItemId { get; private set; }
}
