/// <summary>
/// Toast types by their icon.
/// </summary>
public enum MessageIcon
{
	Warning = 1,
}
