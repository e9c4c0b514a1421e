/*
 * PDKiller subtype identifying a monster by its long instanceId.
 */
namespace ClientCommon.PacketData
{
	public class PDMonsterKiller : PDKiller
	{
		public long instanceId;
	}
}
