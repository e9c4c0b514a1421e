namespace ClientCommon
{
	/// <summary>Server event names (key 0 of a server event), as the boss annihilation controller registers its handlers.</summary>
	public enum SEBTypeCode : short
	{
		BossAnnihilationClear = 18,
		BossAnnihilationDamageChange = 19,
		BossAnnihilationExit = 20,
		BossAnnihilationFail = 21,
		BossAnnihilationStart = 23,
		BossAnnihilationSummoned = 24,
	}
}
