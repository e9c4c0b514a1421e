/*
 * Empty command; the response returns an int VIP level and a full PDAccountHero.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class AcquireTraditionCommandBody : Body
	{
	}

	public class AcquireTraditionResponseBody : Body
	{
		public int vipLevel;
		public PDAccountHero accountHero;
	}
}
