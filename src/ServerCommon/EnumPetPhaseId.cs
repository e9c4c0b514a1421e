namespace ServerCommon
{
	/// <summary>
	/// Pet phases, in the order of the gear grades; violet is the fourth.
	/// </summary>
	public enum EnumPetPhaseId
	{
		Vio = 4,
	}
}
