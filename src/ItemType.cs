using System;
using UnityEngine;

/// <summary>
/// An item type with a daily use limit. UseCount and CurDate track usage and are left to callers.
/// </summary>
public class ItemType
{
	/// <summary>
	/// What an inventory slot or a reward holds (SlotItemType, a product's or reward's Type).
	/// </summary>
	public const int Gear = 1;
	public const int Item = 2;
	public const int Mount = 3;
	public const int Pet = 4;

	/// <summary>
	/// Item type ids (Item.ItemType) as the item use switch numbers them: 1 HP potion, 2 job change
	/// potion, 13 collection book, 14 quest item, 18 marble, 22 the graded materials whose id ends
	/// in their grade, 38 bead pocket, 39 atone potion. Kinds the game data has none of are 0.
	/// </summary>
	public const int HpPotion = 1;
	public const int Potion = HpPotion;
	public const int JobChangePotion = 2;
	public const int MonsterCollectBook = 13;
	public const int QuestItem = 14;
	public const int TransfigurationMarble = 18;
	public const int Material = 22;
	public const int Quest_Item = Material;
	public const int WIND_FEATHER = Material;
	public const int BEAD_POCKET = 38;
	public const int ATONE_POTION = 39;
	public const int PetSkillSlot = 0;
	public const int MonsterCardBox = 0;
	public const int MonsterCollectProve = 0;
	public const int PetSticker = 0;
	public const int Glider = 0;
	public const int GlyphSlot = 0;
	public const int Emoticon = 0;
	public const int EmoticonBox = 0;
	public const int VipCard = 0;

	/// <summary>
	/// Item ids (not types) of the two items whose arrival refreshes the character button.
	/// </summary>
	public const int IT_ExpPotion1 = 27001;
	public const int IT_ExpPotion2 = 27002;

	#region Properties

	public int ItemTypeId { get; set; }

	public string Name { get; set; }

	public string NameKey { get; set; }

	public int DailyUseMaxCount { get; set; }

	public int UseCount { get; set; }

	public DateTime CurDate { get; set; }

	#endregion

	#region Constructors

	public ItemType(int nItemTypeId, string sName, string sNameKey, int nDailyUseMaxCount)
	{
		ItemTypeId = nItemTypeId;
		Name = sName;
		NameKey = sNameKey;
		// Replaces sName with the dictionary text for sNameKey.
		Name = Config.instance.Dic[sNameKey];
		DailyUseMaxCount = nDailyUseMaxCount;
		UseCount = 0;
	}
	#endregion
}
