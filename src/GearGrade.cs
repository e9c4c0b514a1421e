using System.Collections.Generic;

/// <summary>
/// A grade a gear comes in.
/// </summary>
public class GearGrade
{
	public GearGrade(int nGearId, int nGrade, int nMaxSkillDegree, int nMaxDurability)
	{
		GearId = nGearId;
		Grade = nGrade;
		MaxSkillDegree = nMaxSkillDegree;
		MaxDurability = nMaxDurability;
		GearSkillDegreeStepList = new List<GearSkillDegreeStep>();
	}

	public int GearId { get; private set; }
	public int Grade { get; private set; }
	public int MaxSkillDegree { get; private set; }
	public int MaxDurability { get; private set; }
	public List<GearSkillDegreeStep> GearSkillDegreeStepList { get; private set; }
}
