/// <summary>
/// The most a rune can reach on a gear of a grade.
/// </summary>
public class GearRuneEnchantSetting
{
	public GearRuneEnchantSetting(int nGearId, int nGrade, int nRuneId, float fMaxValue)
	{
		GearId = nGearId;
		Grade = nGrade;
		RuneId = nRuneId;
		MaxValue = fMaxValue;
	}

	public int GearId { get; private set; }
	public int Grade { get; private set; }
	public int RuneId { get; private set; }
	public float MaxValue { get; private set; }
}
