/// <summary>
/// What the last task of a day rewards (TaskEntry.LastTaskRewardType).
/// </summary>
public enum TaskRewardType
{
	Gold = 1,
	Exp = 2,
	Dia = 3,
	MagicPowder = 4,
	Fame = 5,
	Achievement = 6,
	Essence = 7,
	Bead = 8,
	Oricalcum = 9,
	Orb = 10,
	Material = 11,
	Tradition = 12,
	MainChapter = 13,
}
