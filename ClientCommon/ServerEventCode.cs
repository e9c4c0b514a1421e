namespace ClientCommon
{
	/// <summary>The Photon event code of server events, and server event names some handlers give as their code or sub code.</summary>
	public enum ServerEventCode : short
	{
		GENERIC_EVENT = 0,
		TradeReject = 203,
		TrainingEnd = 205,
		TrainingStart = 206,
		UnParticipatePet = 207,
	}
}
