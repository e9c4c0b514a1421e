/// <summary>
/// Message kinds of the chat, as toast types.
/// </summary>
public static class ChattingUI
{
	public enum ChattingEnum
	{
		NOTIFY_TEXT = ToastType.Normal,
	}
}
