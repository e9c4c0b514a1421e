namespace ClientCommon
{
	/// <summary>Parameter keys: a command reply carries its body at key 2, a server event at key 1.</summary>
	public static class ParameterKey
	{
		public const byte Body = 2;
		public const byte CommandBody = 2;
		public const byte CommandBodyData = 2;

		public const byte DATA = 1;
		public const byte ServerEvent = 1;

		public static class ParameterCode
		{
			public const byte Body = 2;
		}
	}
}
