/*
 * Holds one grade of a gear with its skill degree cap, plus a step list that starts empty and that
 * ParseGameData fills by gear and grade.
 */
using System.Collections.Generic;

/// <summary>
/// A grade a gear comes in.
/// </summary>
public class GearGrade
{
	public GearGrade(int nGearId, int nGrade, int nMaxSkillDegree, int nMaxDurability)
	{
		Grade = nGrade;
		MaxSkillDegree = nMaxSkillDegree;
		GearSkillDegreeStepList = new List<GearSkillDegreeStep>();
	}

	public int Grade { get; private set; }
	public int MaxSkillDegree { get; private set; }
	public List<GearSkillDegreeStep> GearSkillDegreeStepList { get; private set; }
}
