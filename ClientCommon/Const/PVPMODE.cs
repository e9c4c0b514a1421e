namespace ClientCommon.Const
{
	/// <summary>A hero's PvP mode (its PvpModeId).</summary>
	public enum PVPMODE
	{
		PARTY = 1,
	}
}
