namespace ClientCommon.PacketData
{
	public class PDHeroHitTarget
	{
		public int accountHeroId;
		public PDVector3 position;
	}
}
