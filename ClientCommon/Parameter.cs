namespace ClientCommon
{
	/// <summary>Parameter keys of a command reply: the body is at key 2.</summary>
	public static class Parameter
	{
		public const byte Data = 2;
		public const byte DETAIL_DATA = 2;
	}
}
