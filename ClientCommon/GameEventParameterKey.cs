namespace ClientCommon
{
	/// <summary>Parameter keys of a server event: the body is at key 1.</summary>
	public static class GameEventParameterKey
	{
		public const byte Body = 1;
	}
}
