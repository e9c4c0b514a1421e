namespace ClientCommon.PacketData
{
	/// <summary>Who hit a hero (PDAttacker.type); 1 is a hero character, sent as a PDHeroAttacker.</summary>
	public enum HeroType
	{
		Character = 1,
	}
}
