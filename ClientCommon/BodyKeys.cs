namespace ClientCommon
{
	/// <summary>Parameter keys: a command reply carries its body at key 2, a server event at key 1.</summary>
	public static class BodyKeys
	{
		public const byte ReturnValue = 2;
		public const byte EventData = 1;
	}
}
