/// <summary>
/// A skill degree step of a gear grade and the offense factor it gives.
/// </summary>
public class GearSkillDegreeStep
{
	public GearSkillDegreeStep(int nGearId, int nGrade, int nStep, int nRequiredSkillDegree, float fOffenseFactor)
	{
		Step = nStep;
		RequiredSkillDegree = nRequiredSkillDegree;
		OffenseFactor = fOffenseFactor;
	}

	public int Step { get; private set; }
	public int RequiredSkillDegree { get; private set; }
	public float OffenseFactor { get; private set; }
}
