/*
 * A PDAttacker naming a hero by accountHeroId and name.
 */
namespace ClientCommon.PacketData
{
	public class PDHeroAttacker : PDAttacker
	{
		public int accountHeroId;
		public string name;
	}
}
