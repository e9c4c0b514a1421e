/// <summary>
/// Toast types of the web messages.
/// </summary>
public enum WEB_MESSAGE
{
	NONE = ToastType.Normal,
}
