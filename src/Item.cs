/*
 * Holds one item's configuration and, at construction, resolves its display text, rune attribute
 * name and item type name from Config.instance. The Name and Description passed in are replaced by
 * the Dic entries for their keys, and SetDescription can append text later. ItemColor maps Grade
 * to a color string on each read.
 */
using UnityEngine;

public class Item
{
	#region Properties

	public int ItemId { get; private set; }

	public int ItemType { get; private set; }

	public string Name { get; private set; }

	public string NameKey { get; private set; }

	public string Description { get; private set; }

	public string DescriptionKey { get; private set; }

	public bool Saleable { get; private set; }

	public int SellingPrice { get; private set; }

	public int? CsRequiredHeroLevel { get; private set; }

	public int ElementalId { get; private set; }

	public int RuGrade { get; private set; }

	public int RuAttrId { get; private set; }

    public int RuAttrValue { get; private set; }

	public bool MultipleUsable { get; private set; }

	public bool Usable { get; private set; }

	public bool ManualUseEnabled { get; private set; }

	public int Value1 { get; private set; }

    public int Value2 { get; private set; }

    public int Value3 { get; private set; }

	public int Grade { get; private set; }

    public int MaxQuantity { get; private set; }

	public string RuAttrName { get; private set; }

	public string ItemTypeName { get; private set; }

	/// <summary>
	/// Inventory item types of items.
	/// </summary>
	public enum ItemEnum
	{
		ITEM = 2,
	}

	/// <summary>
	/// Grades 0 and 1 share one string, and grades 2 through 5 each have their own. Any other grade
	/// matches no case and returns string.Empty.
	/// </summary>
	public string ItemColor
	{
		get
		{
			string itemColor = string.Empty;
			
			switch (Grade) {
				case 0:
				case 1:
					itemColor = "FFFFFF";
					break;
				case 2:
					itemColor = "74E521";
					break;
				case 3:
					itemColor = "10D5FF";
					break;
				case 4:
					itemColor = "FC29FF";
					break;
				case 5:
					itemColor = "FF7200";
					break;
			}
			return itemColor;
		}
	}

	#endregion

	#region Constructors

	public Item(int nItemId, int nItemType, string sName, string sNameKey, string sDescription, string sDescriptionKey, bool bSaleable, int nSellingPrice, int? nCsRequiredHeroLevel, 
	                       int nElementalId, int nRuGrade, int nRuAttrId, int nRuAttrValue, bool bMultipleUsable, bool bUsable, int nValue1, int nValue2, int nValue3,
                       					int nGrade, int nMaxQuantity , bool bManualUseEnabled)
	{
		ItemId = nItemId;
		ItemType = nItemType;
		Name = sName;
		NameKey = sNameKey;
		Description = sDescription;
		DescriptionKey = sDescriptionKey;
		Saleable = bSaleable;
		SellingPrice = nSellingPrice;
		CsRequiredHeroLevel = nCsRequiredHeroLevel;
		ElementalId = nElementalId;
		RuGrade = nRuGrade;
		RuAttrId = nRuAttrId;
        RuAttrValue = nRuAttrValue;
		MultipleUsable = bMultipleUsable;
		Usable = bUsable;
		Value1 = nValue1;
		Value2 = nValue2;
		Value3 = nValue3;
		Grade = nGrade;
        MaxQuantity = nMaxQuantity;
        ManualUseEnabled = bManualUseEnabled;
		// Overwrites the Name and Description assigned above, so the text shown comes from the
		// keys.
		Name = Config.instance.Dic[sNameKey];
		Description = Config.instance.Dic[sDescriptionKey];

        // Only item types 6 and 7 get RuAttrName, taken from the attribute whose id is nRuAttrId;
        // every other type leaves it null.
        if (ItemType == 6 || ItemType == 7) 
        {
            RuAttrName = Config.instance.AttrList.Find(delegate(Attr a) { return a.AttrId == nRuAttrId; }).Name;
        }

		// Inside the delegate, ItemType is this item's int property, while the parameter's type is
		// the ItemType class. Find must return a match for .Name to be read.
		ItemTypeName = Config.instance.ItemTypeList.Find(delegate(ItemType a) { return a.ItemTypeId == ItemType; }).Name;
	}
	#endregion

	#region Public Method        
	/// <summary>
	/// Appends rather than replaces: a Description of "Heals" followed by SetDescription(" (x2)")
	/// gives "Heals (x2)", and each further call appends again.
	/// </summary>
	public void SetDescription(string description)
	{
		Description += description;
    }
	#endregion
}
