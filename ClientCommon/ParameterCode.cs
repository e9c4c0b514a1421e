namespace ClientCommon
{
	/// <summary>Parameter keys: a command reply carries its body at key 2, a server event at key 1.</summary>
	public static class ParameterCode
	{
		public const byte Body = 2;
		public const byte RawBody = 2;
		public const byte BODY = 2;
		public const byte RESPONSE_DATA = 2;
		public const byte CommandBodyData = 2;
		public const byte CharacterBody = 2;
		public const byte SerializedResponseBody = 2;
		public const byte ResponseBody = 2;

		public const byte EventBody = 1;
		public const byte EventBodyData = 1;
		public const byte EVENT_DATA = 1;
		public const byte DETAIL_DATA = 1;
		public const byte SubParameter = 1;
		public const byte ReturnParam = 1;
	}
}
