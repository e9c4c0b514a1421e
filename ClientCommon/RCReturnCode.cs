namespace ClientCommon
{
	/// <summary>Result codes of the mine command replies (0 is success).</summary>
	public enum RCReturnCode : short
	{
		Success = 0,
	}
}
