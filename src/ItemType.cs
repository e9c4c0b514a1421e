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
