namespace ClientCommon.PacketData
{
	/// <summary>Who killed a hero (PDKiller.type); 1 is a hero, sent as a PDHeroKiller.</summary>
	public enum KillerType
	{
		Hero = 1,
	}
}
