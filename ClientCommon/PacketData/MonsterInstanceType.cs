namespace ClientCommon.PacketData
{
	/// <summary>What a monster instance is (PDMonsterInstance.instanceType); 111 are the wave monsters a boss dungeon adds beside its boss.</summary>
	public enum MonsterInstanceType
	{
		WAVE_MONSTER = 111,
	}
}
