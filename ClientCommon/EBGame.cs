namespace ClientCommon
{
	/// <summary>Server event names some handlers give as their sub code.</summary>
	public enum EBGame : short
	{
		LuckyBagAcquiredEvent = 115,
		MainQuestObjectiveCompleted = 116,
		MountFPAutoRecoveryEvent = 133,
		NewMailEvent = 138,
		ParticipatePetEvent = 142,
		PartyApplicationAcceptedEvent = 143,
		PartyApplicationReceivedEvent = 144,
	}
}
