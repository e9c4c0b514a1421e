namespace ClientCommon.PacketData
{
	public class PDAccountHeroMonsterBook
	{
	}
}
