namespace ClientCommon
{
	/// <summary>Result codes of a command reply (0 is success).</summary>
	public enum ClientReturnCode : short
	{
		Success = 0,
	}
}
