/// <summary>
/// Describes a costume type with its localized name, grade and the items used to level it up and to
/// disassemble it.
/// </summary>
public class CostumeType
{
	public CostumeType(int nType, string sName, string sNameKey, int nGrade, int nMaterialItemId, int nDisassembleItemId)
	{
		this.Type = nType;
		this.Name = sName;
		this.NameKey = sNameKey;
		this.Name = Config.instance.Dic[sNameKey]; 
		this.Grade = nGrade;
		this.MaterialItemId = nMaterialItemId;
		this.DisassembleItemId = nDisassembleItemId;
		// Only the material item is resolved into Item, from Config.instance.ItemList, so items
		// must be loaded before types; the disassemble item stays an id.
		this.Item = Config.instance.ItemList.Find((Item item) => {
			return item.ItemId == nMaterialItemId;
		});
	}
	
	public int Type { get; private set; }
	public string Name { get; private set; }
    public string NameKey { get; private set; }
    public int Grade { get; private set; }
    public int MaterialItemId { get; private set; }
	public int DisassembleItemId { get; private set; }
	public Item Item { get; private set; }
}
