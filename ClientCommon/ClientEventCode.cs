namespace ClientCommon
{
	/// <summary>The Photon event code the dungeon server events arrive under.</summary>
	public enum ClientEventCode : short
	{
		Dungeon = 0,
		Town = 0,
	}
}
