namespace ClientCommon
{
	/// <summary>Result codes of a command reply (0 is success).</summary>
	public static class ErrorCode
	{
		public const short OK = 0;
		public const short Success = 0;
		public const short NotEnoughMp = 1;
	}
}
