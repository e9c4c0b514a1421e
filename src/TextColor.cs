/// <summary>
/// Text colours by their colour number (ColorUtility).
/// </summary>
public enum TextColor
{
	TEAM_BATTLEFIELD_TEAM1_NAME_COLOR = 9,
	TEAM_BATTLEFIELD_TEAM2_NAME_COLOR = 8,
}
