/// <summary>
/// Pages of the guild popup (tens digit, see PopupGuildControl.OpenGuild): the master's house
/// management.
/// </summary>
public enum GuildType
{
	GMASTER = 20,
}
