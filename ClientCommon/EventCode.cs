namespace ClientCommon
{
	/// <summary>The Photon event code of server events (every server event arrives under it), and server event names the handlers give as their code.</summary>
	public enum EventCode : short
	{
		SEB = 0,
		Server = 0,
		ServerEvent = 0,
		AutoHpPotionChange = 17,
		DUNGEONKING_EVENT_CLEARCOUNT_CHANGED = 51,
		ESSENCEEXCHANGE_INIT = 57,
	}
}
