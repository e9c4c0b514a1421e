/*
 * Request sets autoStart and requiredBattlePower; the reply returns a long instanceId,
 * lastAdvertisementTime and myAccountHero.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class FallenCityCreateCommandBody : Body
	{
		public bool autoStart;
		public int requiredBattlePower;
	}

	public class FallenCityCreateResponseBody : Body
	{
		public long instanceId;
		public DateTime lastAdvertisementTime;
		public PDAccountHero myAccountHero;
	}
}
