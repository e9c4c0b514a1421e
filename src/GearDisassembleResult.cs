/// <summary>
/// What disassembling gear of a grade and tier may give.
/// </summary>
public class GearDisassembleResult
{
	public int GradeId { get; set; }
	public int Tier { get; set; }
	public int AcquireItemId { get; set; }
	public int AcquireRate { get; set; }
	public int MinAmount { get; set; }
	public int MaxAmount { get; set; }
}
