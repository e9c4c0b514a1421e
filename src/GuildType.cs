/// <summary>
/// Pages of the guild popup (tens digit, see PopupGuildControl.OpenGuild): the guild management
/// page, whose tabs the leader's buttons on the house page open.
/// </summary>
public enum GuildType
{
	GMASTER = 10,
}
