/// <summary>
/// Kinds of help entry (HelpEntry.Type): by level, by main quest.
/// </summary>
public enum HelpMessageType
{
	HeroLevelUp = 1,
	MainQuest = 2,
}
