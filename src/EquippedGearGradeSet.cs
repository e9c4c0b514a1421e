using System.Collections.Generic;

/// <summary>
/// A grade set option: it holds when Count equipped gears reach Grade (and are blessed, when Blessed).
/// </summary>
public class EquippedGearGradeSet
{
	public EquippedGearGradeSet(int nSetId, int nGrade, int nCount, bool bBlessed)
	{
		SetId = nSetId;
		Grade = nGrade;
		Count = nCount;
		Blessed = bBlessed;
		EquippedGearGradeSetBuffList = new List<EquippedGearGradeSetBuff>();
	}

	public int SetId { get; private set; }
	public int Grade { get; private set; }
	public int Count { get; private set; }
	public bool Blessed { get; private set; }
	public List<EquippedGearGradeSetBuff> EquippedGearGradeSetBuffList { get; private set; }
}
