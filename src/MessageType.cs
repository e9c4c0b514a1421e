/// <summary>
/// Toast types of the messages (ToastControl): plain, a warning, and the experience toast.
/// </summary>
public static class MessageType
{
	public const int Normal = (int)ToastType.Normal;
	public const int Message = (int)ToastType.Normal;
	public const int SecretRoom = (int)ToastType.Normal;
	public const int Error = 1;
	public const int LevelUp = (int)ToastType.Exp;
}
