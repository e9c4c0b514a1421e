namespace ClientCommon
{
	/// <summary>Result codes of a command reply (0 is success).</summary>
	public static class ResultCode
	{
		public const short OK = 0;
		public const short SUCCESS = 0;
		public const short GUILD_ERROR_BASE = 1;
	}
}
