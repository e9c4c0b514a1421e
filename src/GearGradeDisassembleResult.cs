/// <summary>
/// The magic powder disassembling a gear of a grade gives.
/// </summary>
public class GearGradeDisassembleResult
{
	public GearGradeDisassembleResult(int nGearId, int nGrade, int nMagicPowder)
	{
		Grade = nGrade;
		MagicPowder = nMagicPowder;
	}

	public int Grade { get; private set; }
	public int MagicPowder { get; private set; }
}
