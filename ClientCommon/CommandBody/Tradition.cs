namespace ClientCommon.CommandBody
{
	/// <summary>Traditions (a hero's Tradition) by name; Gaia is the first, tradition 0.</summary>
	public static class Tradition
	{
		public const int Gaia = 0;
	}
}
