/// <summary>
/// The range an attribute of a gear is drawn from.
/// </summary>
public class GearAttr
{
	public int GearId { get; set; }
	public int Type { get; set; }
	public int AttrId { get; set; }
	public float MinValue { get; set; }
	public float MaxValue { get; set; }
}
