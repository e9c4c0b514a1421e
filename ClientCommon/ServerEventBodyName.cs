namespace ClientCommon
{
	/// <summary>Server event names (key 0 of a server event), as the arena controller registers its handlers.</summary>
	public enum ServerEventBodyName : short
	{
		SEB_ARENA_DEFEAT = 164,
		SEB_ARENA_MEMBER_POINT_CHANGED = 165,
		SEB_ARENA_START = 166,
		SEB_ARENA_VICTORY = 167,
	}
}
