/// <summary>
/// Toast types of the loot messages.
/// </summary>
public enum UIEffectColor
{
	Normal = ToastType.Normal,
}
