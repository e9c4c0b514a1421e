namespace ClientCommon
{
	/// <summary>The Photon event code the continent boss events arrive under (every server event comes under code 0; the name is key 0).</summary>
	public enum Event : short
	{
		CONTINENT_BOSS_MONSTER_DEAD_EVENT = 0,
		CONTINENT_BOSS_MONSTER_SPAWNED_EVENT = 0,
	}
}
