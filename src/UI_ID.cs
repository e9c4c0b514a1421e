/// <summary>
/// Buff icons of the HUD beside the numbered ones.
/// </summary>
public enum UI_ID
{
	BUFF_GUILD_BATTLEFIELD = 27,
}
