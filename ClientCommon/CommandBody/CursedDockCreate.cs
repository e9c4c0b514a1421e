/*
 * Command sends an auto-start flag and a required battle power; the response returns a DateTime, a
 * long instance id and the caller's hero.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class CursedDockCreateCommandBody : Body
	{
		public bool autoStart;
		public int requiredBattlePower;
	}

	public class CursedDockCreateResponseBody : Body
	{
		public DateTime lastAdvertisementTime;
		public long instanceId;
		public PDAccountHero myAccountHero;
	}
}
