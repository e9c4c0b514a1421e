/*
 * Command sends an int accountHeroId; the response returns a PDAccountHero, a DateTime date and
 * tagetAccountHeroReceivedCheerCount.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class SendCheerCommandBody : Body
	{
		public int accountHeroId;
	}

	public class SendCheerResponseBody : Body
	{
		public PDAccountHero accountHero;
		public DateTime date;
		public int tagetAccountHeroReceivedCheerCount;
	}
}
