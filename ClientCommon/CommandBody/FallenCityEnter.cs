/*
 * Request takes a long instanceId, the type FallenCityCreate returns; the reply gives masterId,
 * members, myAccountHero and lastAdvertisementTime.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class FallenCityEnterCommandBody : Body
	{
		public long instanceId;
	}

	public class FallenCityEnterResponseBody : Body
	{
		public DateTime lastAdvertisementTime;
		public int masterId;
		public PDAccountHero[] members;
		public PDAccountHero myAccountHero;
	}
}
