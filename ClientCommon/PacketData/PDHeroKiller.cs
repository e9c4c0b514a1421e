namespace ClientCommon.PacketData
{
	public class PDHeroKiller
	{
		public int accountHeroId;
		public string name;
	}
}
