/*
 * Command sends a long instanceId; the response returns lastAdvertisementTime, masterId, a
 * PDAccountHero members array and, as a separate field, myAccountHero.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class SecretChamberEnterCommandBody : Body
	{
		public long instanceId;
	}

	public class SecretChamberEnterResponseBody : Body
	{
		public DateTime lastAdvertisementTime;
		public int masterId;
		public PDAccountHero[] members;
		public PDAccountHero myAccountHero;
	}
}
