/*
 * PDKiller subtype for heroes, adding accountHeroId and name.
 */
namespace ClientCommon.PacketData
{
	public class PDHeroKiller : PDKiller
	{
		public int accountHeroId;
		public string name;
	}
}
