namespace ClientCommon.Const
{
	/// <summary>Chat types a client builds itself; a system message shows as the system chat channel.</summary>
	public enum CHATTYPE
	{
		SYEM_MESSAGE = ProtocolEnum.ChatType.CHAT_TYPE_SYSTEM,
	}
}
