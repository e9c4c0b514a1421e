/*
 * A party application: a long id and the applying hero's PDAccountHeroSimple.
 */
namespace ClientCommon.PacketData
{
	public class PDPartyApplication
	{
		public PDAccountHeroSimple accountHero;
		public long id;
	}
}
