/// <summary>
/// 1 is the warning; 3 is skipped, so casting it yields an unnamed member.
/// </summary>
public enum ToastType : int
{
	Normal = 0,
	TT_COMMON = Normal,
	DEFAULT = Normal,
	WARNING_MESSAGE = 1,
	Skill = 2,
	Exp = 4,
	BattlePower = 5,
	SetOption = 6,
}
