/// <summary>
/// Guild member grades; the master is grade 1.
/// </summary>
public enum GuildMemberGradeType
{
	GMASTER = 1,
}
