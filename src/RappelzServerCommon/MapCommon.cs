namespace RappelzServerCommon
{
	/// <summary>
	/// Modes the notice popup checks: in the Calraro mode the events open in the platform's own page.
	/// </summary>
	public static class MapCommon
	{
		public static class STATE_MODE
		{
			public const int FIELD_OF_DUEL = (int)Mode.Calraro;
		}
	}
}
