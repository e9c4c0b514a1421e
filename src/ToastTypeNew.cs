/// <summary>
/// Toast types of the VIP popup: plain, a warning.
/// </summary>
public enum ToastTypeNew
{
	Notification = ToastType.Normal,
	System = 1,
}
