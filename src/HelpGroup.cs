/// <summary>
/// Kinds of help entry (HelpEntry.Type).
/// </summary>
public static class HelpGroup
{
	public const int HeroLevelUp = (int)HelpMessageType.HeroLevelUp;
}
