namespace ClientCommon
{
	/// <summary>The Photon event code of server events, and server event names (key 0) as the fallen city controller registers its handlers.</summary>
	public enum ClientEvent : short
	{
		CLIENT_EVENT_SERVER_EVENT = 0,
		CLIENT_EVENT_SERVER_EVENTCODE_FALLENCITY_CLEAR = 30,
		CLIENT_EVENT_SERVER_EVENTCODE_FALLENCITY_EXIT = 31,
		CLIENT_EVENT_SERVER_EVENTCODE_FALLENCITY_FAIL = 32,
		CLIENT_EVENT_SERVER_EVENTCODE_FALLENCITY_PLAY_START = 33,
	}
}
