public partial class GameUI
{
	/// <summary>
	/// The game preferences the config popup sets; each refuses one kind of request from others.
	/// </summary>
	public enum GamePreferenceType
	{
		GPSL_PartyInvite,
		GPSL_Whisper,
		GPSL_Trade,
		GPSL_Duel,
	}
}
