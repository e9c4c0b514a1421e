using System;

/// <summary>
/// A mount sold in a store category.
/// </summary>
public class EquipmentProduct
{
	public int MountId { get; set; }
	public long Price { get; set; }
	public DateTime StartTime { get; set; }
	public DateTime EndTime { get; set; }
}
