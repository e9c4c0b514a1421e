/*
 * Holds the full account hero record of the entering hero.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBHeroEnterEventBody : Body
	{
		public PDAccountHero accountHero;
	}
}
