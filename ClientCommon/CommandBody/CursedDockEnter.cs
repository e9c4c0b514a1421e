/*
 * Command names a long instance id; the response returns a DateTime, a master id, the member
 * heroes and the caller's hero.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class CursedDockEnterCommandBody : Body
	{
		public long instanceId;
	}

	public class CursedDockEnterResponseBody : Body
	{
		public DateTime lastAdvertisementTime;
		public int masterId;
		public PDAccountHero[] members;
		public PDAccountHero myAccountHero;
	}
}
