/*
 * Hit target for a hero: accountHeroId and position, extending the empty PDHitTarget.
 */
namespace ClientCommon.PacketData
{
	public class PDHeroHitTarget : PDHitTarget
	{
		public int accountHeroId;
		public PDVector3 position;
	}
}
