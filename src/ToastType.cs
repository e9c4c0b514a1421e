/// <summary>
/// Values skip 1 and 3, so casting those numbers yields unnamed members.
/// </summary>
public enum ToastType : int
{
	Normal = 0,
	Skill = 2,
	Exp = 4,
	BattlePower = 5,
	SetOption = 6,
}
