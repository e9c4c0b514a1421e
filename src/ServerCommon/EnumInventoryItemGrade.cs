namespace ServerCommon
{
	/// <summary>
	/// Gear grades (1 white to 5 orange); epic is purple.
	/// </summary>
	public enum EnumInventoryItemGrade
	{
		InventoryItemGradeEpic = 4,
	}
}
