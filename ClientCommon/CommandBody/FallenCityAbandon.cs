/*
 * Request is empty; the reply returns continentId and myAccountHero as separate fields.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class FallenCityAbandonCommandBody : Body
	{
	}

	public class FallenCityAbandonResponseBody : Body
	{
		public int continentId;
		public PDAccountHero myAccountHero;
	}
}
