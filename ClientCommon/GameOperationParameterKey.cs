namespace ClientCommon
{
	/// <summary>Parameter keys of a command reply: the body is at key 2.</summary>
	public static class GameOperationParameterKey
	{
		public const byte Body = 2;
	}
}
