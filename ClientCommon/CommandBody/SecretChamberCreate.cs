/*
 * Command sends autoStart and requiredBattlePower; the response returns a long instanceId,
 * lastAdvertisementTime and myAccountHero.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class SecretChamberCreateCommandBody : Body
	{
		public bool autoStart;
		public int requiredBattlePower;
	}

	public class SecretChamberCreateResponseBody : Body
	{
		public long instanceId;
		public DateTime lastAdvertisementTime;
		public PDAccountHero myAccountHero;
	}
}
