namespace ClientCommon.PacketData
{
	public class PDAccountHeroGearRune
	{
	}
}
