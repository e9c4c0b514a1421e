namespace ClientCommon.PacketData
{
	public class PDHeroAttacker
	{
		public int accountHeroId;
	}
}
