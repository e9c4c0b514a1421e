/*
 * Holds the full account hero record entering the interest area.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBHeroInterestAreaEnterEventBody : Body
	{
		public PDAccountHero accountHero;
	}
}
