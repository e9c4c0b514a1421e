namespace ClientCommon
{
	/// <summary>Result codes of a command reply (0 is success).</summary>
	public enum ReturnCodes : short
	{
		OK = 0,
		Success = 0,
		CannotProceedRequest = 1,
	}
}
